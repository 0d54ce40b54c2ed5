/*
 * Shows an optional image button that opens a website, set up at run time from files in an fsdata
 * folder beside the game's data folder. Start hides the object unless the build flag is set. It
 * then loads the URL and two logo textures in turn, and hides the object if any of them is
 * missing. Every tk2dUIItem event handler changes the look only by setting ButtonState, whose
 * setter calls ChangeTexture. A click resets the look and opens the loaded URL.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(tk2dUIItem))]
public class MPCbutton : MonoBehaviour {

    /// <summary>
    /// kNumStates is a count marker, not a state; ChangeTexture handles it like kNormal.
    /// </summary>
    public enum eIXVOTRAButtonState
    {
        kNormal = 0,
        kHoverOver,
        kPressed,
        kDisabled,
        kNumStates
    };

    /// <summary>
    /// Filled by LoadWebsiteUrl. It stays empty when the file is missing or has no URL line, and
    /// then Start hides the button.
    /// </summary>
    string website_url = "";

    public Material buttonMaterial;
    public Transform buttonTransform;
    public BoxCollider buttonCollider;

    /// <summary>
    /// normalState is shown for normal, pressed and disabled, and activeState only on hover; each
    /// stays null if its file fails to load.
    /// </summary>
    Texture2D normalState;
    Texture2D activeState;

    /// <summary>
    /// Only x and y are overwritten with texture pixel sizes, so z stays 1 from this initial value.
    /// </summary>
    Vector3 scale = Vector3.one;

    tk2dUIItem uiItem;

    eIXVOTRAButtonState buttonState;

    IEnumerator Start()
    {
        if (!ProjectSettings.I.isIXVOTRA_build)
        {
            this.gameObject.SetActive(false);
            yield break;
        }

        // Each load is awaited before its check runs, and any failure hides the whole object and
        // ends Start.
        yield return StartCoroutine(LoadWebsiteUrl());
        if (string.IsNullOrEmpty(website_url))
        {
            this.gameObject.SetActive(false);
            yield break;
        }

        yield return StartCoroutine(LoadTextures());
        if (normalState == null || activeState == null)
        {
            this.gameObject.SetActive(false);
            yield break;
        }

        // Assigning the property to itself runs ChangeTexture now that both textures exist. The
        // default state is kNormal, so the button first shows normalState at its pixel size.
        ButtonState = ButtonState;
    }

    IEnumerator LoadWebsiteUrl()
    {
        // On a macOS player dataPath points inside the app bundle, so one more level up is needed
        // to reach the folder beside the bundle.
        string path = "file://" + Application.dataPath + "/../fsdata/website.url";
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            path = "file://" + Application.dataPath + "/../../fsdata/website.url";
        }

        string resStrings = "";
        WWW www = new WWW(path);
        yield return www;
        if (www.error == null || www.error == "")
        {
            resStrings = www.text;
        }
        if (!string.IsNullOrEmpty(resStrings))
        {
            string[] nameValues = resStrings.Split('\n');

            string value = "";
            for(int i = 0; i < nameValues.Length; i++)
            {
                // Keeps the trimmed text after the first '=' of each line; a line without '='
                // gives IndexOf -1, so the whole line is kept. The first line containing URL or
                // url wins, so 'URL = x' yields 'x'.
                value = nameValues[i].Substring(nameValues[i].IndexOf('=') + 1);
                value = value.Trim();
                if (nameValues[i].Contains("URL") || nameValues[i].Contains("url"))
                {
                    website_url = value;
                    break;
                }
            }
        }
    }

    IEnumerator LoadTextures()
    {
        string path = "file://" + Application.dataPath + "/../fsdata/logo_na.png";
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            path = "file://" + Application.dataPath + "/../../fsdata/logo_na.png";
        }

        WWW www = new WWW(path);
        yield return www;
        if (www.error == null || www.error == "")
        {
            if (www.texture != null)
                normalState = www.texture;
        }

        path = "file://" + Application.dataPath + "/../fsdata/logo_a.png";
        if (Application.platform == RuntimePlatform.OSXPlayer)
        {
            path = "file://" + Application.dataPath + "/../../fsdata/logo_a.png";
        }

        www = new WWW(path);
        yield return www;
        if (www.error == null || www.error == "")
        {
            if (www.texture != null)
                activeState = www.texture;
        }

    }

    public eIXVOTRAButtonState ButtonState
    {
        get
        {
            return buttonState;
        }
        // The setter always refreshes the visuals, even when the state is unchanged.
        set
        {
            buttonState = value;
            ChangeTexture();
        }
    }

    /// <summary>
    /// OnRelease is routed to HandleOnUp as well as OnUp, so either event resets a pressed button.
    /// </summary>
    void OnEnable()
    {
        uiItem = GetComponent<tk2dUIItem>();
        if (uiItem != null)
        {
            uiItem.OnHoverOver += HandleOnHoverOver;
            uiItem.OnHoverOut += HandleOnHoverOut;
            uiItem.OnDown += HandleOnDown;
            uiItem.OnUp += HandleOnUp;
            uiItem.OnRelease += HandleOnUp;
            uiItem.OnClick += HandleOnClick;
        }
    }

    void OnDisable()
    {
        uiItem = GetComponent<tk2dUIItem>();
        if (uiItem != null)
        {
            uiItem.OnHoverOver -= HandleOnHoverOver;
            uiItem.OnHoverOut -= HandleOnHoverOut;
            uiItem.OnDown -= HandleOnDown;
            uiItem.OnUp -= HandleOnUp;
            uiItem.OnRelease -= HandleOnUp;
            uiItem.OnClick -= HandleOnClick;
        }
    }

    void ChangeTexture()
    {
        // Does nothing until both textures exist; Start applies the stored state once they do.
        if (normalState == null || activeState == null) return;
        uiItem = GetComponent<tk2dUIItem>();
        // Input is enabled first so that leaving kDisabled through the setter restores clicks;
        // only the kDisabled branch turns it off.
        uiItem.enabled = true;

        if (buttonState == eIXVOTRAButtonState.kHoverOver)
        {
            scale.x = activeState.width;
            scale.y = activeState.height;
            buttonTransform.localScale = scale;
            buttonCollider.size = scale;
            buttonMaterial.mainTexture = activeState;
            uiItem.enabled = true;
        }
        else if (buttonState == eIXVOTRAButtonState.kPressed)
        {
            scale.x = normalState.width;
            scale.y = normalState.height;
            buttonTransform.localScale = scale;
            buttonCollider.size = scale;
            buttonMaterial.mainTexture = normalState;
            uiItem.enabled = true;
        }
        else if (buttonState == eIXVOTRAButtonState.kDisabled)
        {
            scale.x = normalState.width;
            scale.y = normalState.height;
            buttonTransform.localScale = scale;
            buttonCollider.size = scale;
            buttonMaterial.mainTexture = normalState;
            uiItem.enabled = false;
        }
        else
        {
            scale.x = normalState.width;
            scale.y = normalState.height;
            buttonTransform.localScale = scale;
            buttonCollider.size = scale;
            buttonMaterial.mainTexture = normalState;
        }
    }

    /// <summary>
    /// While the button is disabled the handlers leave the state alone, so only an outside
    /// assignment can change it.
    /// </summary>
    void HandleOnHoverOut()
    {
        if (ButtonState != eIXVOTRAButtonState.kDisabled)
            ButtonState = eIXVOTRAButtonState.kNormal;
    }

    void HandleOnHoverOver()
    {
        if (ButtonState != eIXVOTRAButtonState.kDisabled)
            ButtonState = eIXVOTRAButtonState.kHoverOver;
    }

    void HandleOnDown()
    {
        if (ButtonState != eIXVOTRAButtonState.kDisabled)
            ButtonState = eIXVOTRAButtonState.kPressed;
    }

    void HandleOnUp()
    {
        if (ButtonState != eIXVOTRAButtonState.kDisabled)
            ButtonState = eIXVOTRAButtonState.kNormal;
    }

    /// <summary>
    /// Resets the look before opening the loaded URL with the system handler.
    /// </summary>
    void HandleOnClick()
    {
        HandleOnUp();

        Application.OpenURL(website_url);
    }

}
