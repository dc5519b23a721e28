/*
 * Tracks a rewarded movie. Awake registers this object with the utility, and status events arrive
 * through MovieRewardCallback. PrepareSuccess marks the movie ready, and the finish, failure or
 * close status hands one result to the callback given to Play. After any of those three outcomes
 * the ready flag is false until the next PrepareSuccess.
 */
using System.Collections;
using System;
using UnityEngine;

public class AdfurikunMovieRewardManager : MonoBehaviour {
    public enum MovieRewardPlayCallbackState
    {
        MoviePlayed = 0,
        AdClosed = 1,
    }
    [SerializeField] private AdfurikunMovieRewardUtility movieRewardUtility;
    private bool isMoviePrepared;
    private Action<bool> moviePlayedCallback;

    private static AdfurikunMovieRewardManager instance;
    
    /// <summary>
    /// Returns null until Awake has run.
    /// </summary>
    public static AdfurikunMovieRewardManager GetInstance () {
		return instance;
	}

    void Awake() {
        instance = this;

        movieRewardUtility.setMovieRewardSrcObject(gameObject);
    }

    /// <summary>
    /// プリロードしたかどうか。
    /// </summary>
    /// <returns></returns>
    public bool IsMoviePrepared() {
        return isMoviePrepared;
    }

    /// <summary>
    /// 動画を再生
    /// </summary>
    public void Play(Action<bool> moviePlayedCallback) {
        // Only one callback is held. A second Play replaces the first, and the callback is cleared
        // after its first outcome.
        this.moviePlayedCallback = moviePlayedCallback;
        movieRewardUtility.playMovieReward();
    }
    
    /// <summary>
    /// Waits one second, then reports a finished movie to the held callback without clearing it.
    /// </summary>
    IEnumerator FakePlayMovieForUnityEditor() {
        yield return new WaitForSeconds(1.0f);
        if (moviePlayedCallback != null) {
            moviePlayedCallback(true);
        }
    }

    /// <summary>
    /// vars holds the status as a boxed int at index 0 and two values turned to strings at 1 and 2;
    /// fewer than three entries throws.
    /// </summary>
    public void MovieRewardCallback(ArrayList vars)
    {
        AdfurikunMovieRewardUtility.ADF_MovieStatus status = (AdfurikunMovieRewardUtility.ADF_MovieStatus)(int)vars[0]; // 状態
        string appId = vars[1].ToString();   // appID
        string adnetworkKey = vars[2].ToString();    // AdnetworkKey
        switch (status)
        {
            // 「準備が未完」
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.NotPrepared:
                Log(appId + ":準備が未完(" + adnetworkKey + ")");
                break;
            // 「準備完了」
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.PrepareSuccess:
                Log(appId + ":準備完了(" + adnetworkKey + ")");
                // Only this status sets the flag that IsMoviePrepared reads.
                isMoviePrepared = true;
                break;
            // 「再生開始」
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.StartPlaying:
                Log(appId + ":再生開始(" + adnetworkKey + ")");
                break;
            // 「再生完了」
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FinishedPlaying:
                Log(appId + ":再生完了(" + adnetworkKey + ")");
                // Finishing passes true; failure and close pass false. A close after the finish
                // finds the callback already cleared.
                CallBackAction(true);
                break;
            // 「再生失敗」
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.FailedPlaying:
                Log(appId + ":再生失敗(" + adnetworkKey + ")");
                CallBackAction(false);
                break;
            // 「クローズ時」
            case AdfurikunMovieRewardUtility.ADF_MovieStatus.AdClose:
                Log(appId + ":動画を閉じた(" + adnetworkKey + ")");
                CallBackAction(false);
                break;
            default:
                Log("例外発生");
                break;
        }
    }
    
    /// <summary>
    /// The callback is copied and the field cleared before invoking it, so a callback that calls
    /// Play again keeps its new callback.
    /// </summary>
    private void CallBackAction(bool isPlayed) {
        if (moviePlayedCallback != null) {
            var callback = moviePlayedCallback;
            moviePlayedCallback = null;
            callback(isPlayed);
        }
        // Runs even when no callback is held, so a failure or close with nothing waiting still
        // marks the movie as not prepared.
        isMoviePrepared = false;
    }
    
    private void Log(string str){
    }
}
