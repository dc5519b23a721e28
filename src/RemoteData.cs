/// <summary>
/// Saved state of a remote promotion: its id, show chance ratio, show limit, local image path,
/// store links and next fetch time. Clear resets every field to null or zero.
/// </summary>
public class RemoteData : SavableSingleton<RemoteData>
{
	public string id;
	public int ratio;
	public int maxCount;
	public string imagePath;
	public string googlePlayUrl;
	public string appStoreUrl;
	public long nextFetchDate;
	public int showCount;

	public void Clear()
	{
		id = null;
		ratio = 0;
		maxCount = 0;
		showCount = 0;
		imagePath = null;
		googlePlayUrl = null;
		appStoreUrl = null;
		nextFetchDate = 0;
	}
}
