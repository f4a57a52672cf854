/*
 * Handles input and collider hits on the picture canvas. A mouse release places a flag at the
 * clicked world point through coreGame.popal when placement is allowed, and on WEB hovering swaps
 * in a custom cursor. Both mouse handlers treat an active object named fon_bleak or kubik_flag
 * anywhere in the scene as a block. When a flag's sector colliders enter this trigger,
 * OnTriggerEnter2D grades the placement: the highest-ranked sector that enters sets the flag's
 * currentFrame rank, its animation frame and coreGame's progress target.
 */
using UnityEngine;
using System;

public class holst_is_trigger : MonoBehaviour {

    private coreGame gm;
	private crossAndSoc _crossAndSoc;
    public Texture2D cursorTexture;
    public CursorMode cursorMode;
    /// <summary>
    /// Pixel offset inside cursorTexture that lands on the pointer position.
    /// </summary>
    public Vector2 hotSpot = new Vector2(97,97);

	// Use this for initialization
	void Start () {
        // coreGame is found as a child named coreGame of this object's grandparent, so the canvas
        // must stay at that depth in the hierarchy.
        gm = transform.parent.parent.Find("coreGame").GetComponent<coreGame>();
		_crossAndSoc = GameObject.Find("CrossAndSoc").GetComponent<crossAndSoc>();
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnMouseUp()
    {
        bool isBleak = true;
        // FindObjectsOfType returns only active objects, so an inactive fon_bleak or kubik_flag
        // does not block placement.
        var gObjs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
        for (int i = 0; i < gObjs.Length; i++)
        {
            if (gObjs[i].name.Equals("fon_bleak") || gObjs[i].name.Equals("kubik_flag"))
            {
                isBleak = false;
                break;
            }
        }
        if (isBleak && gm.isTrigger == true)
        {
            // The main camera turns the mouse position into world space; only x and y go to popal.
            gm.popal(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
    }
    void OnMouseOver()
    {
        // The cursor swap runs only on WEB, while OnMouseExit restores the default cursor on any
        // device.
        if (statics.userOptions.DEVISE.Equals("WEB"))
        {
            bool isBleak = true;
            var gObjs = GameObject.FindObjectsOfType(typeof(GameObject)) as GameObject[];
            for (int i = 0; i < gObjs.Length; i++)
            {
                if (gObjs[i].name.Equals("fon_bleak") || gObjs[i].name.Equals("kubik_flag"))
                {
                    isBleak = false;
                    break;
                }
            }
            if (isBleak)
            {
                Cursor.SetCursor(cursorTexture, hotSpot, cursorMode);
            }
            else
            {
                Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
            }
        }
    }
    void OnMouseExit()
    {
        Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
    }

    void OnTriggerEnter2D (Collider2D otherCollider) {
        // sector_1 calls winPush each time it enters, before the rank check; the rest of its
        // branch runs only while the rank is below 7.
        if (otherCollider.name.Equals("sector_1") == true)
        {
            gm.winPush();
            // currentFrame is read from the flag component on the first child of the sector's
            // grandparent.
            if (otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 7)
            {
                if (gm != null)
                {
                    gm.progressBarValu = 1;
                }
                // Disabling the collider after a hit keeps the same sector from scoring again.
                otherCollider.enabled = false;
                otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(5);
                otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 7;
            }
        }
        // Ranks only rise, because each sector applies only when currentFrame is below its own
        // rank, from 6 for sector_2 down to 1 for sector_7. If sector_3 enters first, the flag
        // gets rank 5, progress 0.6 and frame 3; a later sector_5 (rank 3) is then ignored, while
        // sector_2 still raises it to 6.
        if (otherCollider.name.Equals("sector_2") && otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 6)
        {
            if (gm != null)
            {
                gm.progressBarValu = 0.9f;
            }
            otherCollider.enabled = false;
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(4);
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 6;
        }
        if (otherCollider.name.Equals("sector_3") && otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 5)
        {
            if (gm != null)
            {
                gm.progressBarValu = 0.6f;
            }
            otherCollider.enabled = false;
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(3);
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 5;
        }
        if (otherCollider.name.Equals("sector_4") && otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 4)
        {
            if (gm != null)
            {
                gm.progressBarValu = 0.3f;
            }
            otherCollider.enabled = false;
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(2);
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 4;
        }
        if (otherCollider.name.Equals("sector_5") && otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 3)
        {
            if (gm != null)
            {
                gm.progressBarValu = 0.2f;
            }
            otherCollider.enabled = false;
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(1);
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 3;
        }
        if (otherCollider.name.Equals("sector_6") && otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 2)
        {
            if (gm != null)
            {
                gm.progressBarValu = 0.02f;
            }
            otherCollider.enabled = false;
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(0);
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 2;
        }
        // sector_7 is the lowest tier: it sets rank 1, progress 0.001 and frame 0, the same
        // animation frame as sector_6.
        if (otherCollider.name.Equals("sector_7") && otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame < 1)
        {
            if (gm != null)
            {
                gm.progressBarValu = 0.001f;
            }
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<tk2dSpriteAnimator>().SetFrame(0);
            otherCollider.gameObject.transform.parent.parent.GetChild(0).GetComponent<flag>().currentFrame = 1;
            otherCollider.enabled = false;
        }
    }
}
