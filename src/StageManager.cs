/*
 * Loads stage and section master data and answers lookups on it. Init first loads both section
 * tables from Resources, then fills the stage table either from a remote JSON fetch or from an
 * encrypted bundled asset, and calls action when it finishes. ConvertStages drops stages whose
 * types are too short for their grid, attaches each stage's Section, reverses the row order of
 * types, and keeps the first stage for each id. Init must complete before LoadStage is used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.Networking;

public class StageManager
{
	/// <summary>
	/// Null until Init fills it, and set back to null when remote data fails to parse.
	/// </summary>
	private Dictionary<int, Stage> stages;

    private Dictionary<int, Section> sections;
    private Dictionary<int, Section> infiniteSections;

    private static StageManager instance = new StageManager ();

	public StageManager ()
	{
	}

	public static StageManager GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// Sections are loaded first because ConvertStages looks up each stage's sectionId in them.
	/// action runs on every path, including a failed remote fetch, so stages may still be null when
	/// it runs.
	/// </summary>
	public void Init(bool loadFromRemote, MonoBehaviour monoBehaviour, Action action)
	{
        if (sections == null)
        {
            sections = LoadSections(ResourcePaths.MASTER_DATA_SECTIONS);
        }
        if (infiniteSections == null)
        {
            infiniteSections = LoadSections(ResourcePaths.MASTER_DATA_INFINITE_SECTIONS);
        }

        if ( loadFromRemote ) {
			if (stages == null) {
				// Without the stages (jsonText null or malformed), stages stays null, so a later Init
				// fetches them again.
				monoBehaviour.StartCoroutine (FetchRemoteMasterData (monoBehaviour, (jsonText) => {
					if (jsonText != null) {
						// A fresh table is created, and if conversion throws the partly filled
						// table is discarded below.
						stages = new Dictionary<int, Stage>();
						try {
							ConvertStages (jsonText);
						} catch (Exception e) {
							Debug.LogError (e);
							stages = null;
						}
					}
					action();
				}));
			} else {
				action ();
			}
		} else {
			if (stages == null) {
				stages = new Dictionary<int, Stage>();
				var resourceText = (TextAsset)Resources.Load ( ResourcePaths.MASTER_DATA_STAGES );
				string json = resourceText.text;
				// The bundled stages asset is decrypted before parsing, while remote JSON goes to
				// ConvertStages as received.
				json = SimpleEncryption.DecryptString (json);
				ConvertStages (json);
			}
			action();
		}
	}
    
    private Dictionary<int, Section> LoadSections(string file)
    {
        Dictionary<int, Section> sections = new Dictionary<int, Section>();
        
        var resourceText = (TextAsset)Resources.Load(file);
        string json = resourceText.text;
		// Dictionary.Add throws ArgumentException if two sections share an id.
		var db = JsonMapper.ToObject<List<Section>> (json);
		foreach ( var it in db ){
			sections.Add (it.id, it);
		}
        return sections;
    }

    private IEnumerator FetchRemoteMasterData (MonoBehaviour monoBehaviour, Action<string> action)
	{
		using (var request = UnityWebRequest.Get ( "http://monster-sandwich.example/stages.json") )
        {
            yield return request.Send();


			// Any response code other than 200 passes null to the callback.
			if (request.responseCode == 200)
			{
						action ( request.downloadHandler.text );
			}
			else
			{
						action ( null );
			}
		}
	}

	private void ConvertStages ( string jsonText )
	{

		var db = JsonMapper.ToObject<List<Stage>> (jsonText);
		foreach (var stage in db) {
            // A stage is kept only if types holds at least row*column entries. The product is
            // computed as long so large values cannot wrap around.
            if (!HasValidGrid(stage))
            {
                continue;
            }
            // A stage whose sectionId has no entry keeps a null section.
            if (sections.ContainsKey(stage.sectionId))
            {
                stage.section = sections[stage.sectionId];
            }
            
			stage.types = NormalizeTypesArrayOrder( stage.row, stage.column, stage.types ); 
		// When ids repeat, the first stage is kept and later ones are dropped.
		if (!stages.ContainsKey (stage.id))		{
			stages.Add (stage.id, stage);
		}
    }
	}

	private static bool HasValidGrid ( Stage stage )
	{
		if (stage == null || stage.types == null || stage.row < 0 || stage.column < 0) {
			return false;
		}
		return (long)stage.row * stage.column <= stage.types.Length;
	}

	public Stage LoadStage (int stageId)
	{
		// Throws KeyNotFoundException for an unknown id.
		return stages [stageId];
	}

	/// <summary>
	/// Reverses the order of rows and keeps column order: output row r is input row rowCount-1-r.
	/// For example, with 2 rows, 3 columns and [a,b,c,d,e,f]: at i = 0, revRowIdx = 5, row = 5/3 =
	/// 1, column = 0, idx = 3, giving d. The result is [d,e,f,a,b,c]. The division is integer
	/// division done before the float multiply, so Floor only sees a truncated value.
	/// </summary>
	public static int[] NormalizeTypesArrayOrder( int rowCount, int columnCount, int[] types )
	{
		int totalCount = rowCount * columnCount;
		int[] newTypes = new int[totalCount];

		for (int i = 0; i < totalCount; i++) {
			int revRowIdx = (totalCount - i - 1);
			int row = (int)Math.Floor ( revRowIdx / columnCount * 1.0f );
			int column = i % columnCount;
			int idx = row * columnCount + column; 

			newTypes [i] = types [idx]; 
		}
		return newTypes;
	}

	public void debugTypes ( int[] types )
	{
		string s = string.Empty;
		foreach (var c in types) {
			s += "" + c + ",";
		}
		s = s.Remove ( s.Length-1 );
	}

	public TextAsset LoadBackground(Stage stage) {
        // Ids of 0 or below fall back to 1, and the id is padded to two digits: 7 becomes
        // "Section_07.png", while 123 stays "Section_123.png".
        int sectionId = stage.sectionId <= 0 ? 1 : stage.sectionId;
        return Resources.Load(ResourcePaths.MASTER_DATA_STAGE_BACKGROUND + "/Section_" + String.Format("{0:D2}", sectionId) + ".png") as TextAsset;
	}

    public Dictionary<int, Section> GetInfiniteSections()
    {
        return infiniteSections;
    }
    
    public Section GetInfiniteSection(int sectionId)
    {
        return infiniteSections[sectionId];
    }
    
    public Section GetRandomInfiniteSection()
    {
        // Random.Range(int, int) excludes its upper bound, so with 4 sections the id is 1 to 4.
        // The infinite section ids must be exactly 1 to Count, or the lookup throws
        // KeyNotFoundException.
        int sectionId = UnityEngine.Random.Range(0, infiniteSections.Count) + 1;
        Section section = infiniteSections[sectionId];
        return section;
    }
    
    public Section GetRandomInfiniteSectionExcept(int exceptSectionId)
    {
        // Draws again until the id differs from exceptSectionId. With 4 sections, each draw lands
        // on the excluded id with a 1 in 4 chance.
        while (true)
        {
            Section section = GetRandomInfiniteSection();
            if (section.id == exceptSectionId)
            {
                continue;
            }
            return section;
        }
    }
}
