using System.Collections;
using UnityEngine;

/// <summary>
/// Loads scenes, and fades a full-screen cover away as a scene starts. One for the whole run.
/// </summary>
public class RFR_LoadManager : MonoBehaviour
{
    private static RFR_LoadManager _instance;

    public static RFR_LoadManager Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("RFR_LoadManager");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<RFR_LoadManager>();
            }
            return _instance;
        }
    }

    public float fadeTime = 0.5f;

    public void LoadLevel(int index)
    {
        Application.LoadLevel(index);
    }

    public void LoadLevel(string name)
    {
        Application.LoadLevel(name);
    }

    public void LoadFrontEnd(FrontEndMode mode)
    {
        RFR_FrontEnd.frontEndMode = mode;
        LoadLevel("FrontEnd");
    }

    public void FadeIn()
    {
        UISprite cover = UIToolkitManager.instance.uiToolKitMiddleGround.addSprite("Black.png", 0, 0, 0);
        cover.setSize(Screen.width, Screen.height);
        cover.color = Color.black;
        cover.colorTo(fadeTime, Color.black.Transparent(), Easing.Circular.easeIn);
        // Run by the scene's own object, so the fade ends with its scene.
        UIToolkitManager.instance.StartCoroutine(HideWhenFaded(cover));
    }

    IEnumerator HideWhenFaded(UISprite cover)
    {
        yield return new WaitForSeconds(fadeTime);
        cover.hidden = true;
    }
}
