/*
 * Development tool that saves a screenshot when S is pressed. Start adds the GameLogicManager
 * object to the inspector list of interface objects. The coroutine hides them all, captures the
 * screen, writes a PNG and shows them again after half a second.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using TimeManagerEngine;
using UnityEngine;
/// <summary>
/// For playing dev, create screens for each module;
/// </summary>
public class ScreenShooter : MonoBehaviour
{
    [SerializeField] private List<GameObject> _userInterface;

    private Coroutine cr_screenshot;
    void Start()
    {
        var objToAdd = FindObjectOfType<GameLogicManager>().gameObject;
        _userInterface.Add(objToAdd);
    }

    public void Update()
    {
       if(Input.GetKeyDown(KeyCode.S))
        {
            cr_screenshot = StartCoroutine(TakeScreenshot());
            
        }
    }
    /// <summary>
    /// take screens screenshot;
    /// </summary>
     private IEnumerator TakeScreenshot()
     {
        foreach (var i in _userInterface)
        {
            i.SetActive(false);
        }
        // Waiting for the end of the frame lets the frame render without the hidden UI before
        // ReadPixels copies it.
        yield return new WaitForEndOfFrame();
        Texture2D texture = new Texture2D(Screen.width,Screen.height,TextureFormat.RGB24,false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        yield return 0;
        byte[] bytes = texture.EncodeToPNG();
        // The file is named by level, so level 7 writes 7.png and replaces any earlier capture of
        // that level.
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, Player.I.CurrentLevel.ToString() + ".png"), bytes);
        DestroyObject(texture);
        yield return new WaitForSeconds(0.5f);
        foreach (var i in _userInterface)
        {
            i.SetActive(true);
        }
        StopCoroutine(cr_screenshot);
    }
}
