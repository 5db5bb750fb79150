using UnityEngine;
using UnityEngine.UI;




public class SetPosToPlayer : MonoBehaviour
{
    public Vector3 offset = new Vector3(0f, 0.388f, -4.6f);
    private Vector3 pos = Vector3.zero;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        



        // The player's x is kept and only y and z take the offset. A player at (2, 10, 5) gives
        // (2, 10.388, 0.4).
        pos = Singleton<GameControl>.Instance.playerobj.transform.position;
        pos.y += offset.y;
        pos.z += offset.z;
        transform.position = pos;

    }
}
