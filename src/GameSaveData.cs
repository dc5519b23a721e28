/// <summary>
/// Two counters kept in one JSON file through SavableSingleton's Instance and Save.
/// </summary>
public class GameSaveData : SavableSingleton<GameSaveData>
{
	public int remoteDataShownCount;
	public long nextFetchRemoteDataUnixtime;
}
