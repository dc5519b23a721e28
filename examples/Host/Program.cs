// The start of the game scripts. It plays Unity's part, and no more: it creates the boot scene's
// objects, runs frames, then loads a stage (the first argument, 1 by default) and shows it.
using System;
using System.IO;
using UnityEngine;

class Program
{
    static int Main(string[] args)
    {
        int stageId = args.Length > 0 ? int.Parse(args[0]) : 1;
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "PersistentData");

        new GameObject("RemoteDataManager").AddComponent<RemoteDataManager>();
        new GameObject("SlackManager").AddComponent<SlackManager>();
        new GameObject("PushNotificator").AddComponent<PushNotificator>();
        var ads = new GameObject("Ads").AddComponent<AdfurikunBannerInterstitialManager>();
        new GameObject("MovieReward").AddComponent<AdfurikunMovieRewardManager>();
        var stageObject = new GameObject("Stage");
        var progress = stageObject.AddComponent<StageProgressSystem>();
        var pieces = stageObject.AddComponent<PieceSystem>();
        progress.SetGridSystem(stageObject.AddComponent<GridSystem>());
        progress.SetPieceSystem(pieces);
        new GameObject("Popup_Ad").AddComponent<AdPopup>();

        StageManager.GetInstance().Init(true, progress, () => { });
        // One second of frames: Start runs, the remote data and the stages are fetched.
        for (int frame = 0; frame < 60; frame++) {
            Engine.Step();
        }
        Stage stage;
        try {
            stage = StageManager.GetInstance().LoadStage(stageId);
        } catch (NullReferenceException) {
            // Init ends without stages when the stage server can't be reached.
            Console.Error.WriteLine("The stages could not be loaded from the stage server.");
            return 1;
        }

        Console.WriteLine("Stage " + stage.id + ": " + stage.row + " x " + stage.column);
        progress.onPlacedCountChaged = movesLeft => Console.WriteLine("Moves left: " + movesLeft);
        pieces.Load(stage);
        progress.Load(stage);
        ads.ShowBanner(true);
        RemoteDataManager.GetInstance().Show();
        return 0;
    }
}
