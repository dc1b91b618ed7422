/*
 * Builds a level's building under this object from the prefabs in basisList, either from a
 * hand-made layout stored in the parent LevelsSettings or procedurally from a seed. Start takes
 * the hand-made path for the saved current level, while GenerateBuilding and LoadEditedLevel are
 * editor context-menu entries. Each path picks one random material for all pieces, adds a random
 * decor prop below and a random roof above, recolors the scene's BuildBasis with that material and
 * places the exit object at the top. Only the procedural row patterns come from the seed; the
 * material, roof and decor use UnityEngine.Random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[SerializeField]
public class Builder : MonoBehaviour
{
	[SerializeField] private int levelNumber;
	[SerializeField] private int floors;
	[SerializeField] private int porch;
	private float buildFloors;
	[SerializeField] private int patternCount;
	/// <summary>
	/// ~int.MaxValue equals int.MinValue, so the inspector range spans every int.
	/// </summary>
	[SerializeField, Range (~int.MaxValue, int.MaxValue)] private int randomSeed;
	[SerializeField] private List<GameObject> basisList = new List<GameObject> ();
	[SerializeField] private List<GameObject> porchList = new List<GameObject> ();
	[SerializeField] private GameObject exitObect;
	/// <summary>
	/// Rows of basisList indices; building repeats these rows in order.
	/// </summary>
	private List<List<int>> pattern;
	private List<List<int>> building;
	[SerializeField] private Vector2 sizeBasis;
	private System.Random rnd;


	public int RandomSeed
	{
		get
		{
			return randomSeed;
		}
	}

	public int Floors
	{
		get
		{
			return floors;
		}
	}

	public int Porch
	{
		get
		{
			return porch;
		}
	}

	public int PatternCount
	{
		get
		{
			return patternCount;
		}
	}

	public int LevelNumber
	{
		get
		{
			return levelNumber;
		}
	}

	// Use this for initialization
	void Start ()
	{		
		BuildManualLevel();
	}

	/// <summary>
	/// The generator and both lists are reset on each run, so the same seed repeats the same row
	/// patterns.
	/// </summary>
	[ContextMenu("GenerateBuilding")]
	public void GenerateBuilding()
	{
		rnd = new System.Random (randomSeed);
		pattern = new List<List<int>> ();
		building = new List<List<int>> ();
		BuildPattern ();
		BuildBuilding ();
		ArrangeLevel ();
	}

	[ContextMenu("DestroyBulding")]
	public void DestroyBulding()
	{
		// Iterates from the last child downward because DestroyImmediate removes a child at once
		// and shifts the later indices.
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			DestroyImmediate(transform.GetChild(i).gameObject);
		}
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// For an even porch count, picks porch/2 random prefab indices and appends them in mirrored
	/// order, so each row is symmetric. For example, porch 4 with picks 2 and 0 gives 2, 0, 0, 2.
	/// </summary>
	private List<int> BuldFloor ()
	{
		List<int> patForFloor = new List<int> ();//Паттерн, фундамента
		List<int> patForFloorRevers = new List<int> ();//Паттерн, фундамента обратный
		float per = porch % 2;
		if (per == 0f) {//четное количество фундамента
			for (int i = 0; i < porch / 2; i++) {
				int rand = rnd.Next (0, basisList.Count);
				patForFloor.Add (rand);
			}
			for (int j = patForFloor.Count - 1; j >= 0; j--) {
				patForFloorRevers.Add (patForFloor [j]);
			}
			patForFloor.AddRange (patForFloorRevers);
		} else {//нечетное количество фундамента
		}
		return patForFloor;
	}

	private void BuildPattern ()
	{
		for (int i = 0; i < patternCount; i++) {
			pattern.Add (BuldFloor ());
		}
	}

	private void BuildBuilding ()
	{
		int i = 0;
		// Whole pattern cycles are added, so the row count is floors rounded up to a multiple of
		// patternCount: floors 5 with patternCount 2 gives 6 rows.
		while (i < floors) {
			for (int j = 0; j < patternCount; j++) {
				building.Add (pattern [j]);
				i++;
			}
		}	
	}

	void ArrangeLevel ()
	{
		// porch/2 is integer division done before scaling. Porch 4 with sizeBasis.x 2 gives offset
		// 4, so the pieces sit at x -4, -2, 0 and 2. Each row is lowered by deltaH.
		float offset = porch / 2 * sizeBasis.x;
		float deltaH = 3f;
		//Получаем список паттернов фундамента

		Vector2 posInLvl;

		Material mat = FoundMaterial ();

		for (int i = 0; i < building.Count; i++) {
			List<int> floor = building [i];
			//возвращаем паттерн для этажа. Начинаем цикл для размещения фундамента в пространстве
			for (int j = 0; j < floor.Count; j++) {
				int basis = floor [j];
				//ищем положение фундамента на плоскости и размещаем его
				posInLvl = new Vector2 (sizeBasis.x * j, sizeBasis.y * i);

				GameObject obj = Instantiate (basisList [basis], transform);

				//Фундамент передней стены
				obj.transform.localPosition = new Vector3 (posInLvl.x - offset, posInLvl.y - deltaH, 0.75f);
				obj.GetComponent<Renderer>().material = mat;
			}
      
		}

		// Calls the private method that places a decor prop below the building; its name matches
		// the BuildBasis component type.
		this.BuildBasis();
		BuildRoof();
		SetCollorBasis(mat);
      
		GameObject o = Instantiate (exitObect, transform);
		// The exit height is based on floors: floors 5 with sizeBasis.y 3 puts it at 18.
		o.transform.position = new Vector3 (0f, floors * sizeBasis.y + deltaH);
	}

	/// <summary>
	/// Copies the procedural settings for the saved current level into the fields that
	/// GenerateBuilding reads.
	/// </summary>
	void LoadLevelData ()
	{
		PlayerSavesManager svs = FindObjectOfType <PlayerSavesManager> ();
		LevelsSettings stng = GetComponentInParent<LevelsSettings> ();
		levelNumber = svs.CurrentLevel;
		floors = stng.Levels [svs.CurrentLevel].floors;
		porch = stng.Levels [svs.CurrentLevel].porch;
		patternCount = stng.Levels [svs.CurrentLevel].patternCount;
		randomSeed = stng.Levels [svs.CurrentLevel].randomSeed;
	}
    private Material FoundMaterial ()
	{
		List<string> str = new List<string> {
			"mat_0",
			"mat_1",
			"mat_2",
			"mat_3",
			"mat_4",
			"mat_5",
			"mat_6",
			"mat_7"
		};

		int rand = UnityEngine.Random.Range (0, str.Count);
		// Loads one of eight materials named mat_0 to mat_7 from the MatGame folder under
		// Resources.
		var mat = Resources.Load ("MatGame/" + str [rand], typeof(Material)) as Material;
		return mat;
	}

	/// <summary>
	/// Recolors whichever BuildBasis FindObjectOfType returns, and runs after the decor prop is
	/// created. BasisMaterial changes nothing when that object has only one renderer.
	/// </summary>
	void SetCollorBasis(Material mat)
	{
		BuildBasis obj = FindObjectOfType<BuildBasis> ();
		if (obj != null) 
		{
			obj.BasisMaterial(mat);
		}
	}

	void BuildRoof ()
	{
		List<string> str = new List<string> {
			"roof_1",
			"roof_2",
			"roof_3",
            "roof_4",
		};

		string _rof = str [UnityEngine.Random.Range (0, str.Count)];

		GameObject roof = Resources.Load<GameObject>("Props/" + _rof);
		roof = Instantiate (roof, transform);
		// The roof height follows floors: floors 5 with sizeBasis.y 3 puts it at 18.1 in local
		// space.
		roof.transform.localPosition = new Vector3 (2.35f, floors * sizeBasis.y + 3.1f, -8.77f);
	}
	void BuildBasis()
	{

		List<string> str = new List<string> {
			"decor_1",
			"decor_2",
			"decor_3",
			"decor_4",
			"decor_5",
			"decor_6"
		};

		string _basis = str [UnityEngine.Random.Range (0, str.Count)];

		GameObject roof = Resources.Load<GameObject>("Props/" + _basis);
		roof = Instantiate (roof, transform);
		// The decor sits one floor height below a fixed base offset, under the building.
		roof.transform.localPosition = new Vector3 (-6.22f, -9.14f - sizeBasis.y, -28.96f);
	}

	/// <summary>
	/// This is the Start path. It needs a PlayerSavesManager in the scene and a LevelsSettings on a
	/// parent, and it indexes LevelsManual by the current level.
	/// </summary>
	void BuildManualLevel()
	{
		PlayerSavesManager svs = FindObjectOfType<PlayerSavesManager> ();
		LevelsSettings stng = GetComponentInParent<LevelsSettings> ();

		levelNumber = svs.CurrentLevel;

		floors = stng.LevelsManual [svs.CurrentLevel].floors;

		List<LevelsSettings.PatternBuilding> building = stng.LevelsManual [svs.CurrentLevel].building;
		List<Transform> tmpBuildingList = new List<Transform> ();

		Material mat = FoundMaterial ();

		for (int i = 0; i < building.Count; i++) 
		{
			for (int j = 0; j < basisList.Count; j++) {
				// Every basisList prefab whose name equals the entry's pattern name is
				// instantiated, so duplicate names give several pieces and unmatched names give
				// none. Positions and rotations are world-space values taken from the layout.
				if (building [i].patternName == basisList [j].name) {
					//создаем элемент ланшафта
					GameObject newPattern = Instantiate (basisList [j], transform);
					newPattern.GetComponent<Renderer>().material = mat;

					newPattern.transform.position = building [i].patternPos;
					newPattern.transform.eulerAngles = building [i].patternRot;
					tmpBuildingList.Add (newPattern.transform);
				}
			}
		}

		this.BuildBasis ();
		BuildRoof ();
		SetCollorBasis(mat);

		//_____________________Создаем дверь выхода________________________________
		GameObject o = Instantiate (exitObect, transform);
		o.transform.position = new Vector3 (0f, floors * sizeBasis.y + 1.2f);
		// The cradle's upper limit matches the exit height, floors times sizeBasis.y plus 1.2.
		FindObjectOfType <CradleController> ().MaxCradlePosition = floors * sizeBasis.y + 1.2f;
	}

	/// <summary>
	/// Works like the Start path, but for a given level index, and it neither reads the save nor
	/// sets the cradle limit. Settings are read from the parent LevelsSettings.
	/// </summary>
	void BuildManualLevel (int _levelNumber, LevelsSettings _levelSettings)
	{
		_levelSettings = GetComponentInParent<LevelsSettings> ();
		floors = _levelSettings.LevelsManual [_levelNumber].floors;

		List<LevelsSettings.PatternBuilding> building = _levelSettings.LevelsManual [_levelNumber].building;
		List<Transform> tmpBuildingList = new List<Transform> ();

		Material mat = FoundMaterial ();

		for (int i = 0; i < building.Count; i++) 
		{
			for (int j = 0; j < basisList.Count; j++) {
				if (building [i].patternName == basisList [j].name) {
					//создаем элемент ланшафта
					GameObject newPattern = Instantiate (basisList [j], transform);
					newPattern.GetComponent<Renderer>().material = mat;

					newPattern.transform.position = building [i].patternPos;
					newPattern.transform.eulerAngles = building [i].patternRot;
					tmpBuildingList.Add (newPattern.transform);
				}
			}
		}

		this.BuildBasis ();
		BuildRoof ();
		SetCollorBasis(mat);

		//_____________________Создаем дверь выхода________________________________
		GameObject o = Instantiate (exitObect, transform);
		o.transform.position = new Vector3 (0f, floors * sizeBasis.y + 1.2f);
	}

	[ContextMenu("LoadEditedLevel")]
	public void LoadEditedLevel ()
	{
		LevelsSettings stng = GetComponentInParent<LevelsSettings> ();
		GenerateTasks tsk = GetComponent<GenerateTasks> ();

		// Floors and layout come from LevelsManual, while porch, patternCount, seed and the task
		// type and count come from Levels at the same index. Both lists therefore need an entry
		// for levelNumber.
		BuildManualLevel (levelNumber, stng);

		//Получаем данные о количестве задач
		porch = stng.Levels [levelNumber].porch;
		patternCount = stng.Levels [levelNumber].patternCount;
		randomSeed = stng.Levels [levelNumber].randomSeed;

		tsk.TaskType = stng.Levels [levelNumber].objectType;
		tsk.TasksCount = stng.Levels [levelNumber].objectCount;

		tsk.FinalLevelConditions = stng.LevelsManual [levelNumber].finalLevelConditions;
		tsk.FinalLevelConditionsCount = stng.LevelsManual [levelNumber].finalLevelConditionsCount;

		// The task settings are assigned first, then SetManualAction and SetTasksObjects run in
		// that order.
		tsk.SetManualAction(levelNumber, stng);
		tsk.SetTasksObjects ();


	}
}
