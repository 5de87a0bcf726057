using UnityEngine;

/// <summary>
/// Builds the road one segment at a time, filling a grid of rows and columns with barriers, bonuses
/// and power-ups.
/// </summary>
public class BarrierGenerator : MonoBehaviour {
	public static bool bIsTutorialEnded = false;
	// prefubs
	public GameObject roadPrefub;
	public GameObject[] barrierPrefubs;
	// size of barrier
	// e.g. if barrier has save size as road - set 1, if twice the road - 2 etc.
	public int[] barrierSizes;
	// chance to instantiate barrier
	public float[] barrierChance;
	// on how much every difficulty up chance is increased
	public float[] barrierChanceIncrement;

	// bonus prefub
	public GameObject bonusPrefub;
	// chance to instantiate bonus on certain row
	public float bonusChance;
	public float PowerUpChance; 
	private int difficulty;
	// number of levels
	public int difficultyCount;
	public float levelTime;
	private float levelTimer;
	// segment dimensions
	public float segmentLength;
	public float segmentWidth;
	// rows and columns are used to spawn barriers and bonuses in a grid
	public int rowCount;
	public int columnCount;
	// distance ahead which be used to genarate the road
	private float distance;
	private Transform tform;
	private float[] columnCoordinates;
	private float rowLength;
	private float columnWidth;
	int RandomInt; 
	public GameObject roadprefab1;
	public GameObject roadprefab2;
	public GameObject roadprefab3;
	public GameObject PowerUpPrefab;
	public static bool isFlying; 
	private float Timer; 
	public float Overtime;
	public	GameObject OKLabel; 
	public Vector3 bonusposition; 
	public GameObject BonusGO; 
	public Quaternion roadrotation; 
	void Start () 
	{
		// FindWithTag skips inactive objects, so GoLabel must start active.
		OKLabel = GameObject.FindWithTag ("GoLabel"); 
		OKLabel.SetActive (false);
		tform = transform;
		columnCoordinates = new float[columnCount];
		columnWidth = segmentWidth / columnCount;
		rowLength = segmentLength / rowCount;
		// left column centre
		float firstColumn = tform.position.x - segmentWidth * 0.5f;
		
		for (int i = 0; i < columnCount; ++i)
		{
			columnCoordinates[i] =  firstColumn + i * columnWidth + columnWidth * 0.5f;
		}
		difficulty = 0;
		levelTimer = 0;
	}
	void Update () {
	if (NGameMenu.Instance.State == GameState.Game) 
		{ 
			// Timer is never reset, so the label shows only for the first Overtime seconds after
			// the tutorial ends.
			if (bIsTutorialEnded) {
				OKLabel.SetActive (true);
				Timer += Time.deltaTime;
				if (Timer >= Overtime) {
					OKLabel.SetActive (false);
				}
			}




		Vector3 position = tform.position;
		// when ahead no enough road segments - create new segment
		if (position.z + segmentLength * 10 > distance)
		{
			// At most one segment per frame, keeping the road built ten segment lengths ahead of
			// this object.
			CreateSegment();
		}
		// increment difficulty every levelTime seconds
		levelTimer += Time.deltaTime;
		if (levelTimer > levelTime)
		{
			levelTimer = 0;
			// Chances grow on each level up only while difficulty is below difficultyCount.
			if (++difficulty < difficultyCount)
			{
				for (int a = 0; a < barrierPrefubs.Length; ++a)
				{
					barrierChance[a] += barrierChanceIncrement[a];
				}
			}
		}
		}
	}
	
	void CreateSegment()
	{
		
		// The value is 0 to 3; on 0 the previous roadPrefub is reused.
		RandomInt = Random.Range (0, 4);
		
		
		if (RandomInt == 1) 
		{
		
			roadPrefub = roadprefab1;
			
			
		} if (RandomInt == 2) 
		{
		
			roadPrefub = roadprefab2;
		} if (RandomInt == 3) 
		{

			roadPrefub = roadprefab3;
		} 
		
		
		
		GameObject road = (GameObject)Instantiate (roadPrefub, new Vector3(0, 0, distance), roadPrefub.transform.rotation);

		// Segments at distance 0 and segmentLength get no barriers, bonuses or power-ups.
		if (distance > segmentLength) 
		{
			bool[,] isRowEmptyAt = new bool[columnCount, rowCount];
			for (int i = 0; i < columnCount; i++) 
			{
				for (int j = 0; j < rowCount; j++) 
				{
					isRowEmptyAt [i, j] = true; 
				}
			}
			Vector3[,] rowPositions = new Vector3[columnCount, rowCount];
			for (int i = 0; i < columnCount; ++i) 
			{
				for (int j = 0; j < rowCount; ++j) 
				{
					// Row j is centred at distance + (j - 0.5) * rowLength; with rowLength 5, row
					// 0 sits 2.5 before distance.
					rowPositions [i,j] = new Vector3 (columnCoordinates [i], 0f, distance + (j - 0.5f) * rowLength);
				}
			}

			for (int j = 0; j < rowCount; j++) 
			{
			// Barriers whose chance exceeds this row's random value are eligible, and one of them
			// is picked uniformly.
			float randomValue = Random.Range(0f, 1f);
			int count = 0; 

			// size of possible to instantiate barrier
			for (int i = 0; i < barrierPrefubs.Length; ++i)
			{
				if (barrierChance[i] > randomValue) ++count;
			}
			if (count == 0) continue;
			// choose count-th one
			int counter = Random.Range(0, count);
			count = 0;
			for (int i = 0; i < barrierPrefubs.Length; ++i)
			{
				if (barrierChance[i] > randomValue)
				{
					if (count++ == counter)
					{
						// From here counter holds the chosen prefab index.
						counter = i;
						break;
					}
				}
			}
		
		
			// calculate where to position barrier
			int firstColumn = Random.Range(0, columnCount - barrierSizes[counter] + 1);
			// firstColumn runs from 0 to columnCount minus size; with 3 columns and size 2 it is 0
			// or 1.
			Vector3 position = rowPositions[firstColumn, j];
			// Centres a wide barrier over the columns it covers.
			position.x += 0.5f * (barrierSizes[counter] - 1) * columnWidth;
			position.x += 0.3f;
			// occupy space
			for (int i = 0; i < barrierSizes[counter]; ++i)
			{
				// Marks the cells so bonuses and power-ups avoid them.
				isRowEmptyAt[firstColumn + i, j] = false;
			}
				GameObject newObj = (GameObject)Instantiate (barrierPrefubs [counter], position, barrierPrefubs [counter].transform.rotation);
				newObj.transform.parent = road.transform;
		}
			
	
		// bonus
			
			for (int j = 0; j < rowCount; ++j)
			{
			float randomValue = Random.Range(0f, 1f);
			// chance generate bonus
			if (bonusChance > randomValue)
			{
				int count = 0;
				// prefer empty space 
				for (int i = 0; i < columnCount; ++i)
				{
					if (isRowEmptyAt[i, j]) ++count;
				}
				// With no empty column count is 0, the loop finds nothing and the row gets no
				// bonus.
				int counter = Random.Range(0, count);
				count = 0;
				for (int i = 0; i < columnCount; ++i)
				{
					if (isRowEmptyAt[i, j])
					{
						if (counter == count++)
						{
							Vector3 position = rowPositions[i, j];
							// Bonus cells stay unmarked, so a power-up can land on the same cell.
							position.y = bonusPrefub.transform.position.y;
							GameObject newObj = (GameObject)Instantiate (bonusPrefub, position, bonusPrefub.transform.rotation);
							newObj.transform.parent = road.transform;
							break;
						}
					}
				}
			}
		}
			// Power-ups are generated only while the tutorial has not ended.
			if (!bIsTutorialEnded)
			{
				for (int j = 0; j < rowCount; ++j)
				{
					float randomValue = Random.Range(0f, 1f);
					// chance generate power-up
					if (PowerUpChance > randomValue)
					{
						int count = 0;
						// prefer empty space 
						for (int i = 0; i < columnCount; ++i)
						{
							if (isRowEmptyAt[i, j]) ++count;
						}
						int counter = Random.Range(0, count);
						count = 0;
						for (int i = 0; i < columnCount; ++i)
						{
							if (isRowEmptyAt[i, j])
							{
								if (counter == count++)
								{
									Vector3 position = rowPositions[i, j];
									// generate power-up 50 centimetres above its prefab height
									position.y = PowerUpPrefab.transform.position.y + 0.5f;
									// BonusGO keeps only the most recent power-up.
									BonusGO  = (GameObject)Instantiate (PowerUpPrefab, position, PowerUpPrefab.transform.rotation);
									BonusGO.transform.parent = road.transform;
									break;
								}
							}
						}
					}
				}
			} 
		
	}


		// Road.Start replaces this with the Player-tagged transform.
		road.GetComponent<Road>().player = tform;
	
		// The next segment starts one segment length further on.
		distance += segmentLength;
	}
}
