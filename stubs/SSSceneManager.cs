// Stand-in for the SS scene manager, an outside Unity asset: a popup's scene is the GameObject of the
// same name, which holds its SSController.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class SSController : MonoBehaviour
{
    public bool IsCache { get; set; }

    public virtual void Awake()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void OnSet(object data)
    {
    }

    public virtual void OnDisable()
    {
    }

    public virtual void OnStartWithoutSceneManager()
    {
    }
}

public class SSSceneManager
{
    public static SSSceneManager Instance { get; } = new SSSceneManager();

    private Stack<(SSController controller, Action onDeactive)> popups = new Stack<(SSController, Action)>();

    public void PopUp(string sceneName, object data, Action onActive, Action onDeactive)
    {
        var controller = Engine.behaviours.OfType<SSController>().First(x => !x.destroyed && x.gameObject.name == sceneName);
        popups.Push((controller, onDeactive));
        Debug.Log("PopUp " + sceneName);
        controller.OnSet(data);
        onActive?.Invoke();
    }

    /// <summary>
    /// Closes the top popup.
    /// </summary>
    public void Close(bool immediate, Action onClosed)
    {
        var popup = popups.Pop();
        Debug.Log("Close " + popup.controller.gameObject.name);
        popup.controller.OnDisable();
        popup.onDeactive?.Invoke();
        onClosed?.Invoke();
    }
}
