/*
 * Unity component whose public parameterless methods forward work to other scene objects. Most
 * look up "mainCore" or "/CrossAndSoc" by name on every call and invoke one method on the found
 * component. reating uses a static reference instead, and upSHARE does nothing.
 */
using UnityEngine;

public class StartLocation : MonoBehaviour
{
  public void Start() { }

  public void newGame()
  {
    GameObject.Find("mainCore").GetComponent<statics>().levelMapFalse();
  }

  public void FBl()
  {
    GameObject.Find("mainCore").GetComponent<statics>().FBlogin();
  }

  public void upMENU()
  {
    // The leading slash makes GameObject.Find match only a root-level object with this name.
    GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().add_Option();
  }

  public void upSHARE()
  {

  }

  public void upHELP()
  {
    GameObject.Find("mainCore").GetComponent<statics>().addHelp();
  }

  public void reating()
  {
    statics._crossAndSoc.reat();
  }

  public void mail()
  {
    GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().mailWind();
  }

  public void nizHELP()
  {
    GameObject.Find("/CrossAndSoc").GetComponent<crossAndSoc>().add_fb_help();
  }
}
