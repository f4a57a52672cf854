/*
 * Handles mouse events on this object's collider. A release calls gm.popal with the pointer's
 * world x and y when gm.isTrigger is set and no object named "fon_bleak" or "kubik_flag" is
 * active. On devices other than WEB, a pending isScalePros flag takes that release instead.
 * Entering dims every flag in gm.all_flags to half alpha, and leaving restores full alpha and the
 * default cursor. Hovering on WEB shows cursorTexture. Start must have cached gm before any mouse
 * event arrives.
 */
using UnityEngine;
public class all_click_holst : MonoBehaviour
{
  public Texture2D cursorTexture;
  public CursorMode cursorMode = CursorMode.Auto;
  public Vector2 hotSpot = new Vector2(97, 97);
  private coreGame gm;
  private crossAndSoc _crossAndSoc;

  private void Start()
  {
    // The coreGame component is found under this object's parent, so that parent needs a child
    // named coreGame.
    gm = transform.parent.Find("coreGame").GetComponent<coreGame>();
    _crossAndSoc = GameObject.Find("CrossAndSoc").GetComponent<crossAndSoc>();
  }

  private void Update() { }

  void OnMouseUp()
  {
    bool issue = true;
    // All active objects are scanned on each release, and any match by name blocks the click.
    GameObject[] gs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
    foreach (GameObject g in gs)
    {
      if (g.name.Equals("fon_bleak") || g.name.Equals("kubik_flag"))
      {
        issue = false;
        break;
      }
    }
    if (issue)
    {
      if (statics.userOptions.DEVISE.Equals("WEB"))
      {
        if (gm.isTrigger)
        {
          gm.popal(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
        }
      }
      else
      {
        if (gm.isTrigger)
        {
          // If isScalePros is set, this release only clears it and does not call popal.
          if (transform.parent.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().isScalePros)
          {
            transform.parent.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().isScalePros = false;
          }
          else
          {
            gm.popal(Camera.main.ScreenToWorldPoint(Input.mousePosition).x, Camera.main.ScreenToWorldPoint(Input.mousePosition).y);
          }
        }
        else
        {
          // When gm.isTrigger is off, the flag is still cleared so it does not carry over to the
          // next release.
          transform.parent.Find("ParentObject").transform.Find("holst").GetComponent<PZoom>().isScalePros = false;
        }
      }
    }
  }

  void OnMouseEnter()
  {
    if (gm.all_flags != null)
    {
      if (gm.all_flags.Count > 0)
      {
        // Each entry is cast to GameObject, and the first tk2dBaseSprite in its children gets
        // alpha 0.5.
        for (int i = 0; i < gm.all_flags.Count; i++)
        {
          (gm.all_flags[i] as GameObject).GetComponentInChildren<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 0.5f);
        }
      }
    }
  }

  void OnMouseOver()
  {
    if (statics.userOptions.DEVISE.Equals("WEB"))
    {
      bool issue = true;

      GameObject[] gs = FindObjectsOfType(typeof(GameObject)) as GameObject[];
      foreach (GameObject g in gs)
      {
        if (g.name.Equals("fon_bleak") || g.name.Equals("kubik_flag"))
        {
          issue = false;
          break;
        }
      }

      if (issue && gm.isTrigger)
      {
        // This runs on every frame the pointer stays over the object, so the cursor follows
        // changes in the blocking objects or gm.isTrigger.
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
    if (gm.all_flags != null)
    {
      if (gm.all_flags.Count > 0)
      {
        for (int i = 0; i < gm.all_flags.Count; i++)
        {
          (gm.all_flags[i] as GameObject).GetComponentInChildren<tk2dBaseSprite>().color = new Color(1f, 1f, 1f, 1f);
        }
      }
    }
    // The cursor is reset on exit on every device, not only on WEB.
    Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);
  }
}
