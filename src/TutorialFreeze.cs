/*
 * Shows a tutorial notice when an object named exactly "Player" enters this trigger, with the text
 * chosen by this instance's infoindex. Indexes 1 to 5 each pair a title and body string from
 * SBStrings and pass them to GameControl.showNoticeBoard; any other index, and any entry in trial
 * mode, shows nothing.
 */
using UnityEngine;

public class TutorialFreeze : MonoBehaviour
{
    /// <summary>
    /// The default 0 matches no case, so an instance left at 0 is silent.
    /// </summary>
    public int infoindex = 0;
    void Start()
    {

    }

    void Update()
    {

    }
    void OnTriggerEnter(Collider other)
    {
        if (Singleton<GameControl>.Instance.getIsTrialMode())
        {
            return;
        }
        // Matched by exact object name, not by tag.
        if (other.name == "Player")
        {
            switch (infoindex)
            {
                case 1:
                    Singleton<GameControl>.Instance.showNoticeBoard(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eRamps), Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eHittheRamps), 4, true);
                    break;
                case 2:
                    Singleton<GameControl>.Instance.showNoticeBoard(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGoDown), Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSwipedown), 4, true);
                    break;
                case 3:
                    Singleton<GameControl>.Instance.showNoticeBoard(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eGoUp), Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSwipeup), 4, true);
                    break;
                case 4:
                    Singleton<GameControl>.Instance.showNoticeBoard(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eRemember), Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eJumpsLimited), 4, true);
                    break;
                case 5:
                    // Unlike the other cases, this one passes 6 and false as the last two
                    // arguments.
                    Singleton<GameControl>.Instance.showNoticeBoard(Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eMove), Singleton<SBStrings>.Instance.GetString(SBStrings.eString.eSwipeleft), 6, false);
                    break;
            }
        }
    }
}
