/*
 * Keeps a six-entry high-score table in PlayerPrefs under keys score0 to score5 and record0 to
 * record5, and shows it on the label rows. The static check and insert methods each reload the
 * table on every call. Entries are read in order up to the first missing key, and the slots after
 * it keep placeholder text and a score of 0.
 */
using UnityEngine;


public class Rating : MonoBehaviour 
{
	public const int COUNT = 6;
	
	public UILabel[] labelRows = new UILabel[COUNT];
	private int[] scores = new int[COUNT];
	private string[] records = new string[COUNT];
	
	public GameObject clearButton;
	public GameObject okButton;
	
	void Start ()
	{
		for(int i=0; i < COUNT; ++i)
		{
			scores[i] = 0;
			records[i] = "      -- / --      ";
		}
		
		for(int i=0; i < COUNT; ++i)
		{
			// Reading stops at the first slot that lacks either key, so later slots keep their
			// defaults even if their own keys exist.
			if(!PlayerPrefs.HasKey("score"+i) || !PlayerPrefs.HasKey("record"+i))
				break;
			
			scores[i] = PlayerPrefs.GetInt("score"+i);
			records[i] = PlayerPrefs.GetString("record"+i);
		}
		
		for(int i=0; i < COUNT; ++i)
		{
			labelRows[i].text = (i + 1) + ") " + records[i];
		}	
	}
	
	void Update () 
	{
		
	}

	/// <summary>
	/// Writes the placeholder and a score of 0 to every slot, then restarts through the menu.
	/// </summary>
	public void ClearRating()
	{
		for(int i=0; i < COUNT; ++i)
		{
			scores[i] = 0;
			records[i] = "      -- / --      ";
		}

		for(int i=0; i < COUNT; ++i)
		{
			PlayerPrefs.SetInt("score"+i, scores[i]);
			PlayerPrefs.SetString("record"+i, records[i]);
		}

		NGameMenu.Instance.OnRestartButton_Click ();
	}
	
	public void OKButon()
	{
		NGameMenu.Instance.OnMenuButton_Click();
	}

	
	/// <summary>
	/// Returns true when score is strictly greater than any stored score; empty slots count as 0,
	/// so any positive score qualifies while the table is not full.
	/// </summary>
	public static bool CheckRecord(int score)
	{
		bool newRecord = false;
		int[] scores = new int[COUNT];
		string[] records = new string[COUNT];
		
		for(int i=0; i < COUNT; ++i)
		{
			scores[i] = 0;
			records[i] = "      -- / --      ";
		}
		
		for(int i=0; i < COUNT; ++i)
		{
			if(!PlayerPrefs.HasKey("score"+i) || !PlayerPrefs.HasKey("record"+i))
				break;
			
			scores[i] = PlayerPrefs.GetInt("score"+i);
			records[i] = PlayerPrefs.GetString("record"+i);
		}
		
		for(int i=0; i < COUNT; ++i)
		{
			if(score > scores[i])
			{
				newRecord = true;
			}
		}
		
		return newRecord;
	}

	
	public static void SetRecord(int score, UILabel label)
	{
		bool needSave = false;
		int[] scores = new int[COUNT];
		string[] records = new string[COUNT];
		
		for(int i=0; i < COUNT; ++i)
		{
			scores[i] = 0;
			records[i] = "      -- / --      ";
		}
		
		for(int i=0; i < COUNT; ++i)
		{
			if(!PlayerPrefs.HasKey("score"+i) || !PlayerPrefs.HasKey("record"+i))
				break;
			
			scores[i] = PlayerPrefs.GetInt("score"+i);
			records[i] = PlayerPrefs.GetString("record"+i);
		}
		
		// Inserts at the first slot the score beats, shifts lower entries down and drops the last
		// one. With stored scores 50, 30, 0, 0, 0, 0 and a score of 40, i is 1 and the table
		// becomes 50, 40, 30, 0, 0, 0. A tie does not displace an entry.
		for(int i=0; i < COUNT; ++i)
		{
			if(score > scores[i])
			{
				System.DateTime time = System.DateTime.Now;
				
				needSave = true;
				for(int j=COUNT-1; j > i; --j)
				{
					scores[j] = scores[j - 1];
					records[j] = records[j - 1];
				}
				
				scores[i] = score;
				// The record text is the current short date, a dash and the score.
				records[i] = time.ToString("d")+" - "+score.ToString();
				if(label != null)
				{
					label.gameObject.SetActive(true);
					label.text = records[i];
				}
				
				break;
			}
		}
		
		// Nothing is written when the score placed in no slot.
		if(needSave)
		{
			for(int i=0; i < COUNT; ++i)
			{
				PlayerPrefs.SetInt("score"+i, scores[i]);
				PlayerPrefs.SetString("record"+i, records[i]);
				PlayerPrefs.Save();
			}
		}
	}
}
