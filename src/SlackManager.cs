/*
 * Keeps one component that lives across scene loads and posts text to the "#unitylog" channel
 * through SlackAPI. Send builds fresh message data each time and runs the post as a coroutine on
 * this object.
 */
using UnityEngine;
using Slack;

public class SlackManager : MonoBehaviour
{
	private static SlackManager instance;

	public SlackManager ()
	{

	}

	public static SlackManager GetInstance ()
	{
		return instance;
	}

	void Awake ()
	{
		if ( instance != null ) {
			// 2回目以降のインスタンスはデストロイ
			Destroy ( gameObject );
			return;
		} else {
			instance = this;
			DontDestroyOnLoad (this.gameObject);
		}
	}

	private PostMessageData getPostMessageData()
	{
		PostMessageData data = new PostMessageData ();
		data.token = string.Empty;
		data.channel = "#unitylog";

		return data;
	}

	public void Send ( string text )
	{
		var data = getPostMessageData ();
		data.text = text;
		// The coroutine runs on this GameObject, so destroying the object stops any post still in
		// progress.
		StartCoroutine(SlackAPI.PostMessage (data));
	}
}
