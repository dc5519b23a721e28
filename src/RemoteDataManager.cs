using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

public class RemoteDataManager : MonoBehaviour
{
	static GameSaveData gameSaveData;
	private bool isInitialized = false;
	private static RemoteDataManager instance;

	public RemoteDataManager ()
	{

	}

	public static RemoteDataManager GetInstance ()
	{
		return instance;
	}

	void Awake ()
	{
		if (instance != null) {
			Destroy (this.gameObject);
			return;
		} else {
			instance = this;
			gameSaveData = GameSaveData.Instance;
			DontDestroyOnLoad (this.gameObject);
		}
	}

	void Start ()
	{
		Init ();
	}

	void Init ()
	{
		if (IsFetchNeeded ()) {
			if (Application.internetReachability == NetworkReachability.NotReachable) {
				isInitialized = true;
				return;
			}
			StartCoroutine (FetchRemoteData (() => {
				isInitialized = true;
			}));
		} else {
			isInitialized = true;
		}
	}

	bool IsFetchNeeded ()
	{
		if (gameSaveData.nextFetchRemoteDataUnixtime < Unixtime.Now ()) {
			return true;
		}
		return false;
	}

	IEnumerator FetchRemoteData (System.Action action)
	{
		var request = UnityWebRequest.Get ( "https://app.example/monster_sandwich.json" );
		yield return request.Send ();

		try {
			if ( request.responseCode == 200)
			{


				JsonData remoteDataJson = JsonMapper.ToObject ( request.downloadHandler.text );
				yield return StartCoroutine (ParseRemoteDataJson (remoteDataJson));
			}
			else
			{
				gameSaveData.nextFetchRemoteDataUnixtime = Unixtime.FromDateTime (DateTime.Now.AddDays (7));
			}
		} finally {
			request.Dispose ();
			action();
		}

	}

	IEnumerator ParseRemoteDataJson (JsonData remoteDataJson)
	{
		string id = (string)remoteDataJson ["id"];
		int ratio = (int)remoteDataJson ["ratio"];
		int maxCount = (int)remoteDataJson ["max_count"];
		int nextFetchDate = (int)remoteDataJson ["next_fetch"];
		string imageUrl = (string)remoteDataJson ["app"] ["image"];
		if (remoteDataJson ["app"].Keys.Contains ("image_" + GameConstants.SYSTEM_LANGUAGE)) {
			imageUrl = (string)remoteDataJson ["app"] ["image_" + GameConstants.SYSTEM_LANGUAGE];
		}
		string googlePlayUrl = (string)remoteDataJson ["app"] ["google_play"];
		string appStoreUrl = (string)remoteDataJson ["app"] ["app_store"];

		string saveImagePath = string.Format ("{0}/{1}", Application.persistentDataPath, "app.png");

		yield return StartCoroutine (DownloadImage (imageUrl, saveImagePath,(result) =>	{

			if (!result) {
				return;
			}

			RemoteData remoteData = RemoteData.Instance;
			remoteData.id = id;
			remoteData.ratio = ratio;
			remoteData.maxCount = maxCount;
			remoteData.nextFetchDate = nextFetchDate;
			remoteData.imagePath = saveImagePath;
			remoteData.googlePlayUrl = googlePlayUrl;
			remoteData.appStoreUrl = appStoreUrl;
			remoteData.Save ();

			if (nextFetchDate == 0) {

				gameSaveData.nextFetchRemoteDataUnixtime = Unixtime.FromDateTime (DateTime.Now.AddDays (7));

			} else if (nextFetchDate < Unixtime.Now ()) {

				gameSaveData.nextFetchRemoteDataUnixtime = Unixtime.FromDateTime (DateTime.Now.AddDays (7));

			} else {

				gameSaveData.nextFetchRemoteDataUnixtime = nextFetchDate;

			}
			gameSaveData.remoteDataShownCount = 0;
			gameSaveData.Save ();
		}));
	}


	IEnumerator DownloadImage ( string url, string saveImagePath, System.Action<bool> action)
	{
		bool result = false;
		if (url == null || saveImagePath == null) {
			action ( result );
			yield break;
		}
		if (File.Exists (saveImagePath))
		{
			File.Delete (saveImagePath);
		}

		WWW www = new WWW (url);
		yield return www;

		if (www.error == null) {
			try {
				File.WriteAllBytes (saveImagePath, www.bytes);
				result = true;
			} catch (Exception e) {
				Debug.LogError (e);
			}
		} else {
			Debug.LogError (www.error);
		}

		action ( result );
	}

	public void Show()
	{
		if (!isInitialized) {
			return;
		}
		RemoteData remoteData = RemoteData.Instance;
		if (remoteData.imagePath == null) { 
			return;
		}

		if (remoteData.maxCount <= GameSaveData.Instance.remoteDataShownCount) {
			return;
		}

		int rand = UnityEngine.Random.Range (0, 100);
		if (remoteData.ratio <= rand) {
			return;
		}

		try {
			var bytes = File.ReadAllBytes (remoteData.imagePath);
			Texture2D texture = new Texture2D (1, 1);
			texture.LoadImage (bytes);

			string adLink = remoteData.googlePlayUrl;

#if UNITY_IOS
			adLink = remoteData.appStoreUrl;
#else
			adLink = remoteData.googlePlayUrl;
#endif
			var data = new AdPopupData (remoteData.id, texture, adLink );

			showPopup (data);

		} catch (Exception e) {
			Debug.LogError (e);
		}

	}

    private void showPopup(AdPopupData data)
    {

        SSSceneManager.Instance.PopUp ( "Popup_Ad", data, null, null );


    }

}
