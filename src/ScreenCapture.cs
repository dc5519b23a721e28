/*
 * Captures one full-screen image asynchronously. The constructor spawns a helper object whose
 * coroutine waits for rendering to finish, copies the screen into an RGB24 texture, removes the
 * helper and sets isFinished. Callers poll isFinished, then save the texture as PNG or dispose it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ScreenCapture
{
    // MonoBehaviour itself can't be added as a component, so the coroutine runs on this subclass.
    private class CaptureBehaviour : MonoBehaviour
    {
    }

    private MonoBehaviour behaviour;

    public bool isFinished { get; private set; }
    public Texture2D texture { get; private set; }

    public ScreenCapture()
    {
        behaviour = new GameObject("Capture Behaviour").AddComponent<CaptureBehaviour>();

        behaviour.StartCoroutine(CaptureRoutine());
        isFinished = false;
    }

    public string SaveToFile(string fileName)
    {
        // For example, "shot" becomes persistentDataPath/shot.png.
        var path = Application.persistentDataPath + "/" + fileName + ".png";
        var bytes = texture.EncodeToPNG();
        File.WriteAllBytes(path, bytes);
        return path;
    }

    public void Dispose()
    {
        UnityEngine.Object.Destroy(texture);
    }

    private IEnumerator CaptureRoutine()
    {
        // Reading pixels before the end of the frame would catch a partly drawn screen.
        yield return new WaitForEndOfFrame();
        texture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        texture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        texture.Apply();
        UnityEngine.Object.Destroy(behaviour.gameObject);
        isFinished = true;
    }
}
