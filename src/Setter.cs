/*
 * A singleton of helpers that change properties of scene objects looked up by name. The sprite
 * color, sprite position and TextMesh setters use GameObject.Find, while the sprite swaps,
 * particle color, tweens and child layers go through the Finder singleton. The int-returning
 * methods give 1 when the change was made and -1 when the object, component or asset was not
 * found. The void methods give no such signal and do nothing on a miss.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;




public class Setter :  Singleton<Setter>
{
    public Setter()
    {
    }

    public int SetSpriteColor(string settersearchstring,Color col)
    {
        // GameObject.Find matches only active objects, by name or by a slash-separated path.
        GameObject gobj = GameObject.Find(settersearchstring);
        if (gobj != null)
        {
            SpriteRenderer sprr = gobj.GetComponent<SpriteRenderer>();
            if (sprr != null)
            {
                sprr.color = col;
                return 1;
            }
        }
        return -1;
    }

    public int SetSpriteY(string settersearchstring,float yy)
    {
        GameObject gobj = GameObject.Find(settersearchstring);
        if (gobj != null)
        {
            SpriteRenderer sprr = gobj.GetComponent<SpriteRenderer>();
            if (sprr != null)
            {
                // Works in world space; only y changes, x and z are kept.
                Vector3 pos = sprr.transform.position;
                pos.y = yy;
                sprr.transform.position = pos;
                return 1;
            }
        }
        return -1;
    }

    public int SetSpriteXY(string settersearchstring, float xx, float yy)
    {
        GameObject gobj = GameObject.Find(settersearchstring);
        if (gobj != null)
        {
            SpriteRenderer sprr = gobj.GetComponent<SpriteRenderer>();
            if (sprr != null)
            {
                // Only z is kept from the current world position.
                Vector3 pos = sprr.transform.position;
                pos.x = xx;
                pos.y = yy;
                sprr.transform.position = pos;
                return 1;
            }
        }
        return -1;
    }

    public int SetSprite(string settersearchstring, string spritename)
    { 
        SpriteRenderer sprr = Singleton<Finder>.Instance.GetSpriteRenderer(settersearchstring, false);
        Sprite spriteref = Singleton<Finder>.Instance.GetSprite(spritename);

        // Both lookups must succeed; if the sprite is missing, the renderer keeps its current
        // sprite.
        if (sprr != null && spriteref != null)
        {
            sprr.sprite = spriteref;
            return 1;
        }
        return -1;
    }

    /// <summary>
    /// Takes the sprite directly, so only the renderer lookup can fail.
    /// </summary>
    public int SetSprite(string settersearchstring, Sprite spriteref)
    {
        SpriteRenderer sprr = Singleton<Finder>.Instance.GetSpriteRenderer(settersearchstring, false);
        if (sprr != null && spriteref != null)
        {
            sprr.sprite = spriteref;
            return 1;
        }
        return -1;
    }

    public int SetParticleColor(string settersearchstring, Color col)
    {
        ParticleSystem psref = Singleton<Finder>.Instance.GetParticleSystem(settersearchstring);
        if (psref != null)
        {
            // Start color applies to particles emitted from now on; particles already alive keep
            // their color.
            psref.startColor = col;
            return 1;
        }
        return -1;
    }

    public int SetTextMeshText(string settersearchstring, string newtext)
    {
        GameObject gobj = GameObject.Find(settersearchstring);
        if (gobj != null)
        {
            TextMesh txt = gobj.GetComponent<TextMesh>();
            if (txt != null)
            {
                txt.text = newtext;
                return 1;
            }
        }
        return -1;
    }

    public void playTween(string gobjname,string tname)
    {
                iTweenEvent tween = Singleton<Finder>.Instance.GetTween(gobjname, tname);
                if (tween != null)
                {
                    tween.Play();
                }
    }

    public void setChildrenLayerMaskOf(string gobjname, string newlayername)
    {
        List<GameObject> children = Singleton<Finder>.Instance.GetChildObjectsOf(gobjname);
        foreach (GameObject child in children)
        {
            // The layer is resolved from its name on each iteration and is the same for every
            // child.
            child.layer = LayerMask.NameToLayer(newlayername);
        }
    }

    /// <summary>
    /// Same as the name-based overload, but the parent is passed by reference instead of looked up.
    /// </summary>
    public void setChildrenLayerMaskOf(GameObject gobj, string newlayername)
    {
        List<GameObject> children = Singleton<Finder>.Instance.GetChildObjectsOf(gobj);
        foreach (GameObject child in children)
        {
            child.layer = LayerMask.NameToLayer(newlayername);
        }
    }


    public void setRendererEnabled(GameObject gobj, bool benable)
    {
        // With no arguments this covers gobj itself and its active descendants; renderers on
        // inactive children are left unchanged.
        SpriteRenderer[] srenderers = gobj.GetComponentsInChildren<SpriteRenderer>();
        foreach (SpriteRenderer sr in srenderers)
        {
            sr.enabled = benable;
        }
        SpriteRenderer renderer = gobj.GetComponent<SpriteRenderer>();
        if (renderer != null)
        {
            renderer.enabled = benable;
        }
    }
}
