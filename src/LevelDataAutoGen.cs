/*
 * Builds a random puzzle board for a stage number and hands it to StageData's singleton.
 * GetStageDataAutoGen picks four target codes from stageAndTarget or takes them from the caller,
 * and rolls any layout flags it is not given. It then fills _data in a fixed order: walls, target
 * pieces, arrows, volution links, chains, bugs, mushrooms and empty-tile marks, and last the
 * gather count for each target. The AddTargetItems* helpers place pieces by probing from a random
 * cell to the next free one, and the IsCube* predicates classify cell codes and board bounds for
 * the arrow, volution and empty-tile passes. All board state lives in instance fields of one
 * shared instance, so each generation replaces the previous one, and the helpers only work after
 * row, colum and _data are set.
 */
using UnityEngine;

public class LevelDataAutoGen {
	/// <summary>
	/// Single shared generator, created lazily by GetInstance.
	/// </summary>
	private static LevelDataAutoGen _instance;

	/// <summary>
	/// Stage numbers from which washers, soap, ball spots, candy pots and egg spots may be placed.
	/// Each is compared with stage &gt;=, so the threshold stage itself qualifies.
	/// </summary>
	private const int STAGE_TO_USE_WASHER = 225;
	private const int STAGE_TO_USE_SOAP = 361;  // Lv361: Soap
	private const int STAGE_TO_USE_BALL_SPOT = 135; // Lv135: Delivering Factory
	private const int STAGE_TO_USE_CANDY_BOX = 80; // Lv 80: Cannon Game and candy
	private const int STAGE_TO_USE_CANDY_POT = 201; // Lv 201 New UFO Game
	private const int STAGE_TO_USE_EGGY_SPOT = 276; // Lv 276 Egg Factory;

	/// <summary>
	/// Board height for normal stages. Long stages draw a height from ROW_NUM to MAX_ROW_NUM
	/// inclusive, and COLUM_NUM is always the width.
	/// </summary>
	public const int ROW_NUM = 10;
	public const int MAX_ROW_NUM = 24;
	public const int COLUM_NUM = 9;
	/// <summary>
	/// Gather count written for a target that has no counting rule, or when a piece such as 714,
	/// 715, 717, 746 or 764 is on the board for that target.
	/// </summary>
	public const int DEFAULT_GATHER_NUMBER = 200;
	public const int DEFAULT_MOVES = 50;
	/// <summary>
	/// These factors are multiplied by the row count and drawn with the float Random.Range, whose
	/// upper bound is inclusive. With 10 rows the draw lies in 4.0 to 24.0 and is truncated to an
	/// int.
	/// </summary>
	public const float MIN_WALL_NUM = 0.4f;
	public const float MAX_WALL_NUM = 2.4f;
	/// <summary>
	/// Piece counts are drawn with the int Random.Range, whose maximum is exclusive, so a MIN/MAX
	/// pair of 8 and 15 yields 8 to 14 pieces.
	/// </summary>
	public const int MIN_MUSHROOM_NUM = 8;
	public const int MAX_MUSHROOM_NUM = 15;
	public const int MIN_SPREADICE_NUM = 2;
	public const int MAX_SPREADICE_NUM = 12;
	public const int MIN_FLOWER_NUM = 1;
	public const int MAX_FLOWER_NUM = 30;
	public const int MIN_UFO_NUM = 2;
	public const int MAX_UFO_NUM = 30;
	public const int MIN_FOAMFIX_NUM = 2;
	public const int MAX_FOAMFIX_NUM = 10;
	public const int MIN_BOWLING_NUM = 1;
	public const int MAX_BOWLING_NUM = 5;
	public const int MIN_WINDMILL_NUM = 1;
	public const int MAX_WINDMILL_NUM = 7;
	public const int MIN_FOAM_NUM = 4;
	public const int MAX_FOAM_NUM = 24;
	public const int MIN_HAT_NUM = 1;
	public const int MAX_HAT_NUM = 6;
	public const int MIN_PIGGY_NUM = 4;
	public const int MAX_PIGGY_NUM = 15;
	public const int MIN_WASHER_NUM = 1;
	public const int MAX_WASHER_NUM = 6;
	public const int MIN_CANDYPOT_NUM = 2;
	public const int MAX_CANDYPOT_NUM = 10;
	public const int MIN_CANDYBOX_NUM = 2;
	public const int MAX_CANDYBOX_NUM = 6;
	public const int MIN_BALL_NUM = 6;
	public const int MAX_BALL_NUM = 25;
	public const int MIN_EGGY_NUM = 4;
	public const int MAX_EGGY_NUM = 16;
	public const int MIN_BALLSPOT_NUM = 1;
	public const int MAX_BALLSPOT_NUM = 4;
	public const int MIN_EGGYPOT_NUM = 1;
	public const int MAX_EGGYPOT_NUM = 6;
	public const int MIN_SOAP_NUM = 1;
	public const int MAX_SOAP_NUM = 9;
	public const int MIN_MUD_NUM = 4;
	public const int MAX_MUD_NUM = 25;

	public const int MAX_ARROW_LENGTH = 15;

	/// <summary>
	/// Each ratio N gives a 1-in-N chance. The flag rolls test Random.Range(1, N + 1) == 1, and the
	/// per-cell rolls test Random.Range(0, N) == 1.
	/// </summary>
	public const int MUSHROOM_RATIO = 12;
	public const int BUG_RATIO = 18;
	public const int BUG_CHAIN_RATIO = 6;
	public const int CHAIN_RATIO = 15;
	public const int LONG_STAGE_RATIO = 10;
	public const int ARROW_STAGE_RATIO = 3;
	public const int COLOR_STAGE_RATIO = 10;
	public const int BORDER_STAGE_RATIO = 10;
	public const int NORMAL_TARGET_RATIO = 3;

	/// <summary>
	/// Width and playable height of the board being built. Helpers bounds-check against these, not
	/// against _data's length, which has three extra rows.
	/// </summary>
	private int colum;
	private int row;
	
	/// <summary>
	/// Main grid of cell codes, sized (row + 3) by colum. Rows 0 to row - 1 are the board, row
	/// index row holds level settings and gather counts, row + 1 holds the ball-log flag in its
	/// last column, and row + 2 holds the four targets.
	/// </summary>
	private int[,] _data;
	/// <summary>
	/// Overlay layers the size of the board. They are reset to null at the start of each
	/// generation, and only the non-null ones are copied to StageData.
	/// </summary>
	private int[,] _dataArrow;
	private int[,] _dataBorder;
	private int[,] _dataColor;
	private int[,] _dataVolution;
	private int[,] _dataSand;
	private int[,] _dataMud;
	private int[,] _dataChain;
	
	/// <summary>
	/// Step directions returned by the neighbour search: LEFT is y - 1, UP is x + 1, RIGHT is y + 1
	/// and DOWN is x - 1. AddArrows stores its own code per direction in _dataArrow: LEFT 1, RIGHT
	/// 2, UP 3, DOWN 4.
	/// </summary>
	private const int DIRECTION_LEFT = 1;
	private const int DIRECTION_UP = 2;
	private const int DIRECTION_RIGHT = 3;
	private const int DIRECTION_DOWN = 4;

	/// <summary>
	/// Pairs of {first stage, target code}, sorted by stage. GenerateRandomTarget only draws from
	/// the prefix whose stage is at or below the current one, so new rows must keep the ascending
	/// order.
	/// </summary>
	private int[,] stageAndTarget = {
		{6, 8},   // STAGE_SIX_MUSHROOMS
		{10, 18},  // STAGE_TEN_BUGS
		{20, 745}, // STAGE_TWO_BALLS
		{30, 747}, // PIGGY
		{36, 663}, // STAGE_BRIDGE_NKEY
		{42, 666}, // STAGE_FOURTY_TWO_FOAMS 
		{50, 786}, // MONKEY
		{62, 787}, // STAGE_SIXTY_TWO_SPEAD_ICE2

		{80, 716},  // HAT_CANDY 大于软糖机器取消
		{90, 752},  // BABY BUG HAT
		{97, 38},  // PINK FlOWER
		{121, 751},  // STAGE_UFO 大于飞碟游戏取消
		{150, 763}, // EGGGY
		{165, 702}, // FOAM FIX
		{301, 765}, // BOWLING
		{309, 759} // WINDMILL		
	};

	/// <summary>
	/// Private, so the only instance comes from GetInstance.
	/// </summary>
	private LevelDataAutoGen() {
	}

	/// <summary>
	/// Creates the shared instance on first call and returns the same one afterwards.
	/// </summary>
	public static LevelDataAutoGen GetInstance() {
		if (_instance == null) {
			_instance = new LevelDataAutoGen();
		}
		return _instance;
	}


	/// <summary>
	/// Produces four target codes for a stage. Candidates are the first totalTargetCount rows of
	/// stageAndTarget. Targets 2 to 4 start at a random row and step forward, wrapping around,
	/// until they differ from the codes already chosen.
	/// </summary>
	private void GenerateRandomTarget(int stage, out int target1, out int target2, out int target3, out int target4) {
		bool debug1 = false;
		int totalTargetCount = 0;
		int loop = 0;

		// Step1: get totalTargetCount
		for (int i=0;i < stageAndTarget.GetLength(0);i++) {
			// Because the table is sorted, counting thresholds at or below stage gives the length
			// of the usable prefix. For example, stage 100 passes the first 11 rows, 6 through 97.
			if (stage >= stageAndTarget[i, 0]) {
				totalTargetCount++;
			}
		}
		
		if (debug1) {
			Debug.Log("totalTargetCount=" + totalTargetCount);
		}
			
		// Step2: generate target1
		target1 = stageAndTarget[Random.Range(0, totalTargetCount), 1];
		target1 = 18;
		
		// Step3: generate target2
		int randomIndex = Random.Range(0, totalTargetCount);
		// Linear probe from a random row: on a clash it steps to the next row and wraps to 0 at
		// the end of the prefix. The 100-step cap ends the search when the prefix has no other
		// distinct code, and the duplicate is kept.
		target2 = stageAndTarget[randomIndex, 1];
		loop = 0;
		while (target2 == target1) {
			randomIndex++;
			if (randomIndex >= totalTargetCount) {
				randomIndex = 0;
			}
			target2 = stageAndTarget[randomIndex, 1];

			if (debug1) {
				Debug.Log("Target 2 loop once  target1=" + target1 + ", target2=" + target2);
			}
			loop++;
			if (loop > 100) {
				break;
			}
		}		
		
		// Step4: generate target3
		randomIndex = Random.Range(0, totalTargetCount);
		target3 = stageAndTarget[randomIndex, 1];
		loop = 0;
		while (target3 == target1 || target3 == target2) {
			randomIndex++;
			if (randomIndex >= totalTargetCount) {
				randomIndex = 0;
			}
			target3 = stageAndTarget[randomIndex, 1];

			if (debug1) {
				Debug.Log("Target 2 loop once  target1=" + target1 + ", target2=" + target2 + ", target3="+target3);
			}
			loop++;
			if (loop > 100) {
				break;
			}
		}		

		// Step5: generate target4
		if (Random.Range(1, 3) == 1) {
			// Half the time target4 is a small code from 1 to 4 instead of a table entry. Such
			// codes have no placement rule, and CheckGatherNumber gives them
			// DEFAULT_GATHER_NUMBER.
			target4 = Random.Range(1, 5);
		}else {
			randomIndex = Random.Range(0, totalTargetCount);
			target4 = stageAndTarget[randomIndex, 1];
			loop = 0;
			while (target4 == target1 || target4 == target2 || target4 == target3) {
				randomIndex++;
				if (randomIndex >= totalTargetCount) {
					randomIndex = 0;
				}
				target4 = stageAndTarget[randomIndex, 1];

				if (debug1) {
					Debug.Log("Target 2 loop once  target1=" + target1 + ", target2=" + target2 + ", target3="+target3 +", target4=" + target4);
				}
				loop++;
				if (loop > 100) {
					break;
				}
			}
		}
	}

	/// <summary>
	/// Fully random entry point. It picks the targets, rolls all four layout flags and delegates to
	/// the full overload.
	/// </summary>
	public void GetStageDataAutoGen(int stage) {
		int target1, target2, target3, target4;
		target4 = target3 = target2 = target1 = 0;
	
		GenerateRandomTarget(stage, out target1, out target2, out target3, out target4);

		bool longStageFlag = false;
		// 1-in-10 chance of a tall board.
		longStageFlag = (Random.Range(1, LONG_STAGE_RATIO + 1) == 1);	
		// A target code of 64 forces a normal-height board.
		if (target1 == 64 || target2 == 64 || target3 == 64 || target4 == 64) {
			longStageFlag = false;
		}
		
		GetStageDataAutoGen(stage, target1, target2, target3, target4, longStageFlag,
			(Random.Range(1, ARROW_STAGE_RATIO + 1) == 1), 
			(Random.Range(1, COLOR_STAGE_RATIO + 1) == 1),
			(Random.Range(1, BORDER_STAGE_RATIO + 1) == 1));
	}

	/// <summary>
	/// Same flag rolls as the fully random entry point, but with targets chosen by the caller.
	/// </summary>
	public void GetStageDataAutoGen(int stage, int target1, int target2, int target3, int target4) {
		bool longStageFlag = false;
		longStageFlag = (Random.Range(1, LONG_STAGE_RATIO + 1) == 1);	
		if (target1 == 64 || target2 == 64 || target3 == 64 || target4 == 64) {
			longStageFlag = false;
		}
		
		GetStageDataAutoGen(stage, target1, target2, target3, target4, longStageFlag,
			(Random.Range(1, ARROW_STAGE_RATIO + 1) == 1), 
			(Random.Range(1, COLOR_STAGE_RATIO + 1) == 1),
			(Random.Range(1, BORDER_STAGE_RATIO + 1) == 1));	
	}

	/// <summary>
	/// Each shorter overload rolls only the flags it lacks and passes everything on to the full
	/// overload.
	/// </summary>
	public void GetStageDataAutoGen(int stage, int target1, int target2, int target3, int target4, bool longStageFlag) {
		GetStageDataAutoGen(stage, target1, target2, target3, target4, longStageFlag,
			(Random.Range(1, ARROW_STAGE_RATIO + 1) == 1), 
			(Random.Range(1, COLOR_STAGE_RATIO + 1) == 1),
			(Random.Range(1, BORDER_STAGE_RATIO + 1) == 1));	
	}

	public void GetStageDataAutoGen(int stage, int target1, int target2, int target3, int target4, bool longStageFlag, bool arrowFlag) {
		GetStageDataAutoGen(stage, target1, target2, target3, target4, longStageFlag, arrowFlag,
			(Random.Range(1, COLOR_STAGE_RATIO + 1) == 1),
			(Random.Range(1, BORDER_STAGE_RATIO + 1) == 1));	
	}

	public void GetStageDataAutoGen(int stage, int target1, int target2, int target3, int target4, bool longStageFlag, bool arrowFlag, bool colorFlag) {
		GetStageDataAutoGen(stage, target1, target2, target3, target4, longStageFlag, arrowFlag, colorFlag,
			(Random.Range(1, BORDER_STAGE_RATIO + 1) == 1));	
	}

	/// <summary>
	/// Builds one board into the fields and publishes it. Order matters: walls come first so every
	/// later pass can avoid them, and passes that read placed pieces run after the targets.
	/// </summary>
	public void GetStageDataAutoGen(int stage, int target1, int target2, int target3, int target4, bool longStageFlag, bool arrowFlag, bool colorFlag, bool borderFlag) {	
		// Avoid error
		if (longStageFlag) {
			arrowFlag = false;
		}
		borderFlag = false;
		
		// init
		_dataArrow = null;
		// The instance is reused between stages, so layers left from the previous board are
		// cleared. StageData only receives the layers rebuilt below.
		_dataBorder = null;
		_dataChain = null;
		_dataColor = null;
		_dataMud = null;
		_dataSand = null;
		_dataVolution = null;
		
		// set values
		colum = COLUM_NUM;
		if (longStageFlag) {
			// The upper bound is MAX_ROW_NUM + 1 because the int Random.Range excludes its
			// maximum, which gives 10 to 24 rows.
			row = Random.Range(ROW_NUM, MAX_ROW_NUM + 1);
		}else {
			row = ROW_NUM;
		}

		// init dats
		this._data = new int[row + 3, colum];
		// Three rows below the board carry metadata. A fresh array starts every cell at 0, which
		// all placement passes treat as a free cell.
		this._data[row, 0] = 3;
		// Gather counts start at the default and are replaced in Step9 once the board is known.
		this._data[row, 1] = DEFAULT_MOVES;
		this._data[row, 2] = 1000; // borderType		
		this._data[row, 3] = 1000; // competition
		this._data[row, 4] = DEFAULT_GATHER_NUMBER;
		this._data[row, 5] = DEFAULT_GATHER_NUMBER;
		this._data[row, 6] = DEFAULT_GATHER_NUMBER;
		this._data[row, 7] = DEFAULT_GATHER_NUMBER;

		// Targets are stored here so CheckGatherNumber can read them back after placement.
		this._data[row + 2, 0] = 4;
		this._data[row + 2, 1] = target1;
		this._data[row + 2, 2] = target2;
		this._data[row + 2, 3] = target3;
		this._data[row + 2, 4] = target4;		
				
		// Step1: set wall
		int wallNumber = (int)Random.Range(row * MIN_WALL_NUM, row * MAX_WALL_NUM);
		// With 10 rows this places 4 to 24 walls (code 1), each on a random cell or on the next
		// cell after it that is not already a wall.
		for (int i = 0; i < wallNumber; i++) {
			int tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			// It wraps to the first cell as the target probes do, so it never leaves the board.
			while (this._data[x, y] == 1) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			this._data[x, y] = 1;
		}
		
		// Step2: set target
		if (target1 != 18) {
			// Targets other than 18 are placed first and target 18 goes last. Its mud probe skips
			// fixed and four-tile cells, so it must see the pieces the other targets have already
			// put down.
			AddTargetItems(stage, target1);
		}
		if (target2 != 18) {
			AddTargetItems(stage, target2);
		}
		if (target3 != 18) {
			AddTargetItems(stage, target3);
		}
		if (target4 != 18) {
			AddTargetItems(stage, target4);
		}
		if (target1 == 18) {
			AddTargetItems(stage, target1);
		}
		if (target2 == 18) {
			AddTargetItems(stage, target2);
		}
		if (target3 == 18) {
			AddTargetItems(stage, target3);
		}
		if (target4 == 18) {
			AddTargetItems(stage, target4);
		}



		// Step3: set arrow
		if (arrowFlag) {
			// Arrows never appear on tall boards, because the long-stage flag cleared arrowFlag
			// above.
			AddArrows();
		}
		
		// Step4: set volution
		AddVolution();

		// Step5: fill chain
		_dataChain = new int[row, colum];

		bool hasChain = false;
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				// Chains go on any non-fixed, non-four-tile cell with a 1-in-15 chance and have a
				// strength of 3 to 6. Cells already holding target pieces can get a chain too.
				if (!IsCubeFixed(i, j) && (!IsCube4Tiles(_data[i, j])) && Random.Range(0, CHAIN_RATIO) == 1) {
					hasChain = true;
					_dataChain[i, j] = Random.Range(3, 7);
				}
			}
		}
		// A layer with no chain is dropped, so StageData is not handed an empty one.
		if (!hasChain) {
			_dataChain = null;
		}
		
		// Step6: add new bugs instead of normal cube
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				// Bugs (code 27) replace only cells still at 0, each with a 1-in-18 chance, and
				// get a chain only if the chain layer survived.
				if (_data[i, j] == 0 && Random.Range(0, BUG_RATIO) == 1) {
					_data[i, j] = 27;
						
					// Random.Range(0, 6) == 1 is a 1-in-6 chance, like the other *_RATIO rolls.
					if ((_dataChain != null) && Random.Range(0, BUG_CHAIN_RATIO) == 1) {
						_dataChain[i, j] = Random.Range(3, 7);
					}
				}
			}
		}
		
		// Step7: add mushroom
		for (int i = 0; i < row; i++) {
			for (int j = 0; j < colum; j++) {
				// Mushrooms 8 to 12 fill the remaining 0 cells with a 1-in-12 chance. They run
				// after bugs, so a cell never gets both.
				if (_data[i, j] == 0 && Random.Range(0, MUSHROOM_RATIO) == 1) {
					_data[i, j] = 8 + Random.Range(0, 5);
				}
			}
		}		


		// Step8: set empty tile
		CheckEmptyTiles();

		// Step9: calculate target collect number
		_data[row, 4] = CheckGatherNumber(_data[row + 2, 1]);
		// Empty-tile marking runs after every piece is placed, because its blocked-below test
		// depends on all other codes. The gather counts are then derived from that finished board.
		_data[row, 5] = CheckGatherNumber(_data[row + 2, 2]);
		_data[row, 6] = CheckGatherNumber(_data[row + 2, 3]);
		_data[row, 7] = CheckGatherNumber(_data[row + 2, 4]);
		
		// set values
		StageData.GetInstance()._data = _data;
		// A layer left null here leaves the matching StageData field without an assignment.
		if (this._dataArrow != null) StageData.GetInstance()._dataArrow = _dataArrow;
		if (this._dataMud != null) StageData.GetInstance()._dataMud = _dataMud;
		if (this._dataBorder != null) StageData.GetInstance()._dataBorder = _dataBorder;
		if (this._dataColor != null) StageData.GetInstance()._dataColor = _dataColor;
		if (this._dataVolution != null) StageData.GetInstance()._dataVolution = _dataVolution;
		if (this._dataSand != null) StageData.GetInstance()._dataSand = _dataSand;
		if (this._dataChain != null) StageData.GetInstance()._dataChain = _dataChain;
		OutputToFile(stage);
	}
	
	
	
	/// <summary>
	/// Marks a free cell with 13 when the cells below-left, below and below-right are each off the
	/// board, fixed, already 13 or one of the listed piece codes, and the cell below is not a
	/// volution exit. It scans from the second-to-last row upward, so a newly marked cell lets the
	/// one above it qualify in the same pass. Example: walls at (9,3), (9,4) and (9,5) mark a free
	/// (8,4), and (7,4) follows if (8,3) and (8,5) are blocked too.
	/// </summary>
	private void CheckEmptyTiles() {
		int prevX, prevY;
		for (int x = row - 2; x >= 0; x--) {
			for (int y = 0; y < colum; y++) {
				if (_data[x, y] == 0 && IsCubeFixedOrOutSideOrEmpty(x+1, y) &&
					IsCubeFixedOrOutSideOrEmpty(x+1, y- 1) &&
					IsCubeFixedOrOutSideOrEmpty(x+1, y + 1) &&
					!IsCubeVolumOut(x+1, y, out prevX, out prevY)) {
					_data[x, y] = 13;
				}
			}
		}
	}
	
	/// <summary>
	/// Counts how many of a target's pieces are on the finished board. Counted types return early,
	/// and types without a rule fall out of the switch to DEFAULT_GATHER_NUMBER.
	/// </summary>
	private int CheckGatherNumber(int gatherType) {
		int gatherNumber = 0;
		switch (gatherType) {
		case 8:  //  MUSHROOM = 8
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 8 || _data[x, y] == 9 || _data[x, y] == 10 || _data[x, y] == 11 || _data[x, y] == 12) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		case 18: // BUG
			// find mud type
			bool isMudSoap = false;
			// Bug targets are counted on the mud layer, codes 18 to 21. A washer (714) or soap
			// (715) anywhere on the board switches the result to the default instead.
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 714 || _data[x, y] == 715) {
						isMudSoap = true ;
					}

					if (_dataMud != null) {
						if (_dataMud[x, y] == 18 || _dataMud[x, y] == 19 || _dataMud[x, y] == 20 || _dataMud[x, y] == 21) {
							gatherNumber += 1;
						}					
					}
				}
			}
			
			if (isMudSoap) {
				return DEFAULT_GATHER_NUMBER;
			}
			return gatherNumber;

		case 745: // ball
			// find ball spot
			bool isBallSpot = false;
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 746) {
						isBallSpot = true ;
					}

					if (_data[x, y] == 745) {
						gatherNumber += 1;
					}					
				}
			}
			
			// Either a ball spot (746) or the log flag that AddTargetItemsBall writes in row + 1
			// gives the default instead of the count.
			if (isBallSpot || _data[row + 1, colum - 1] == 745) {
				return DEFAULT_GATHER_NUMBER;
			}
			return gatherNumber;
			
		case 747: // piggy
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 747 || _data[x, y] == 748 || _data[x, y] == 749) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		case 663: // Key
			break;
		case 666: // foam
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					// Foam counts codes 666 to 701 plus 780 to 785, the two ranges
					// AddTargetItemsFoam writes.
					if (_data[x, y] >= 666 && _data[x, y] <= 701) {
						gatherNumber++;
					}
					if (_data[x, y] >= 780 && _data[x, y] <= 785) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		case 786: // monkey
			break;
		case 787: // speradice 2
			// find spera ice 2
			
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 787) {
						gatherNumber += 1;
					}
				}
			}
			return gatherNumber;

		case 716: // hat candy
			// Find candy pot
			bool isCandyPot = false;

			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 717) {
						isCandyPot = true ;
					}
										
					if (_data[x, y] >= 721 && _data[x, y] <= 744) {
						gatherNumber++;
					}
				}
			}
			
			// Any 717 gives the default. Otherwise each cell in 721 to 744 counts three times, so
			// 4 such cells require 12.
			if (isCandyPot) {
				return DEFAULT_GATHER_NUMBER;
			}
			return gatherNumber * 3;
			
			
		case 752: // baby bug hat
			break;
		case 38: // flower
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					// Target 38 is gathered from cells holding 36, the code AddTargetItemsFlower
					// places.
					if (_data[x, y] == 36) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
			
		case 751: // UFO
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					// Target 751 counts cells holding 750, the code AddTargetItemsUFO places.
					if (_data[x, y] == 750) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		case 763: // Eggy
			// Find egg pot
			bool isEggPot = false;
			
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 764) {
						isEggPot = true ;
					}
										
					if (_data[x, y] >= 760 && _data[x, y] <= 763) {
						gatherNumber++;
					}
				}
			}
			
			// An egg spot (764) gives the default. Otherwise eggs 760 to 763 are counted.
			if (isEggPot) {
				return DEFAULT_GATHER_NUMBER;
			}
			return gatherNumber;
		case 702: // foam fix
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 702 || _data[x, y] == 703) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		case 765: // bowling
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					if (_data[x, y] == 765) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		case 759: // wind mill
			for (int x = 0; x < row; x++) {
				for (int y = 0; y < colum; y++) {
					// Windmill counts both 759 and 790; AddTargetItemsWindmill writes 790.
					if (_data[x, y] == 759 || _data[x, y] == 790) {
						gatherNumber++;
					}
				}
			}
			return gatherNumber;
		}
		
		
		return DEFAULT_GATHER_NUMBER;
	}
	
	/// <summary>
	/// Lays one arrow path in _dataArrow. It starts from a random non-fixed, non-four-tile cell and
	/// steps to random open neighbours without reversing, writing a direction code of 1 to 4 in
	/// each cell it leaves. It stops when the path returns to its start, meets an existing arrow,
	/// hits a dead end or reaches a random length.
	/// </summary>
	private void AddArrows() {
		this._dataArrow = new int[row, colum];
		int seed = Random.Range(0, row * colum);
		int x = seed / colum;
		int y = seed % colum;
		// Retries random cells until one is neither fixed nor part of a four-tile piece.
		while (IsCubeWallEx(this._data[x, y]) || IsCube4Tiles(_data[x, y])) {
			seed = Random.Range(0, row * colum);
			x = seed / colum;
			y = seed % colum;
		}
		
		int startX = x;
		int startY =y;
		int curX, curY;
		int headX, headY;
		int outX, outY;
		int length = 1;
		
		// get the first direction
		int xyDirection = GetAdjsentForArrow(x, y, out outX, out outY);
		// If the seed has no open neighbour, the arrow layer stays all zeros.
		if (xyDirection > 0) {
			switch(xyDirection) {
			case DIRECTION_DOWN:
				this._dataArrow[x, y] = 4;
				break;
			case DIRECTION_LEFT:
				this._dataArrow[x, y] = 1;
				break;
			case DIRECTION_UP:
				this._dataArrow[x, y] = 3;
				break;
			case DIRECTION_RIGHT:
				this._dataArrow[x, y] = 2;
				break;
			}
			
			startX = x;
			startY = y;
			curX = outX;
			curY = outY;
			length++;
			
			// At the top of each pass, curX/curY is the cell just entered and xyDirection is the
			// step that entered it.
			do {
				xyDirection = GetAdjsentForArrowExceptDirection(xyDirection, curX, curY, out outX, out outY);
				if (xyDirection > 0) {
					switch(xyDirection) {
					case DIRECTION_DOWN:
						this._dataArrow[curX, curY] = 4;
						break;
					case DIRECTION_LEFT:
						this._dataArrow[curX, curY] = 1;
						break;
					case DIRECTION_UP:
						this._dataArrow[curX, curY] = 3;
						break;
					case DIRECTION_RIGHT:
						this._dataArrow[curX, curY] = 2;
						break;
					}
					
					// The path came back to its start. The last cell is pointed at the start,
					// closing a loop, and neither end gets packed start/head values.
					if ((outX == startX) && (outY == startY)) {
						headX = curX;
						headY = curY;
						if (outX > curX) {
							_dataArrow[headX, headY] = 3; // direction down
						}else if (outX < curX) {
							_dataArrow[headX, headY] = 4; // direction up
						}else if (outY < curY) {
							_dataArrow[headX, headY] = 1; // direction left
						}else if (outY > curY) {
							_dataArrow[headX, headY] = 2; // direction right
						}
						break;
					}
					
					// if link to an arrow may cause dead loop
					if (this._dataArrow[outX, outY] != 0) {
						headX = curX;
						headY = curY;

						// Ends are packed as direction * 10000 + x * 100 + y, which fits because
						// the board has at most 24 rows and 9 columns. Example: start (2,3)
						// holding code 3 with head (5,3) becomes 30503, and a head entered with
						// DIRECTION_UP gets -(2 * 10000 + 203) = -20203. The sign tells the head
						// from the start.
						_dataArrow[startX, startY] = _dataArrow[startX, startY] * 10000 + headX * 100 + headY;
						_dataArrow[headX, headY] = -(xyDirection * 10000 + startX * 100 + startY);
						break;
					}
					
					// startX/startY stay on the seed cell for the whole path.
					startX = x;
					startY = y;
					curX = outX;
					curY = outY;
					length++;
					
					// if the length is two long, it will cause dead loop
					if (Random.Range(2, 16) <= length) {
						// Random.Range(2, 16) gives 2 to 15, so the stop chance grows with length.
						// At length 3 it is 2 in 14, and at length 15 it is certain.
						headX = curX;
						headY = curY;
						
						_dataArrow[startX, startY] = _dataArrow[startX, startY] * 10000 + headX * 100 + headY;
						_dataArrow[headX, headY] = -(xyDirection * 10000 + startX * 100 + startY);
						
						break;
					}						
				}else{
					// if the next direction is '-1', this is the head of the arrow
					headX = curX;
					headY = curY;

					_dataArrow[startX, startY] = _dataArrow[startX, startY] * 10000 + headX * 100 + headY;
					_dataArrow[headX, headY] = -(xyDirection * 10000 + startX * 100 + startY);
					break;
				}				
			} while (true);

		}
	}
	
	/// <summary>
	/// For each free cell whose cell below and both diagonal cells below are fixed or off the
	/// board, links it to an open cell lower down. It scans column by column, top to bottom, and
	/// writes each link at once. Later IsCubeNeedAVolution calls therefore see the link through
	/// IsCubeVolumOut and do not link the same spot twice.
	/// </summary>
	private void AddVolution() {
		this._dataVolution = new int[row, colum];
		// find a place to put a volution
		bool hasVolution = false;
		for (int y = 0; y < colum; y++) {
			for (int x = 0; x < row; x++) {
				int inX, inY;
				
				if (IsCubeNeedAVolution(x, y)) {
					if (FindAVolutionInCube(x, y, out inX, out inY)) {
						// The open cell is just past a single fixed cell in the same column. That
						// cell is marked 10000, which IsCubeVolumIn/Out read as linking x - 1 and
						// x + 1.
						if (inY == y && inX == x + 2) {
							// for vertical connection
							_dataVolution[x + 1, y] = 10000;
							hasVolution = true;
						}else {
							// The cell under the source stores the entry as -(inX * 100 + inY),
							// and the cell above the entry stores the source as x * 100 + y.
							// Example: source (2,4) with entry (5,4) writes -504 at (3,4) and 204
							// at (4,4).
							_dataVolution[x + 1, y] = -(inX * 100 + inY);
							_dataVolution[inX - 1, inY] = x * 100 + y;						
							hasVolution = true;
						}							
					}
				}
			}
		}
		// When no link was made, the layer is dropped and nothing is published.
		if (!hasVolution) {
			_dataVolution = null;
		}
	}
	
	/// <summary>
	/// First looks for the nearest non-fixed cell lower in the same column. Failing that, it starts
	/// at a random column and wraps, taking each column's topmost non-fixed cell, and accepts it
	/// only if it is not in the top or bottom row and the cell above has no link yet. Returns false
	/// with (0, 0) when nothing qualifies.
	/// </summary>
	private bool FindAVolutionInCube(int xCo, int yCo, out int inX, out int inY) {
		for (int x = xCo + 1; x < row; x++) {
			if (!IsCubeFixed(x, yCo)) {
				inX = x;
				inY = yCo;
				return true;
			}			
		}
		
		int randColum = Random.Range(0, colum); 
		int randY = 0;
		for (int i = 0; i < colum; i++) {
			randY = (randColum + i) % colum;
			int j = 0;
			for (; j < row; j++) {
				if (!IsCubeFixed(j, randY)) {
					break;
				}
			}
			if (j > 0 && j < row - 1 && _dataVolution[j - 1, randY] == 0) {
				inX = j;
				inY = randY;
				return true;					
			}
		}

		inX = inY = 0;
		return false;
	}
	
	/// <summary>
	/// True for an on-board cell, not in the bottom row, that is not fixed while the cell below is
	/// fixed and both diagonal cells below are fixed or off the board, unless the cell below is
	/// already a link exit. Example: a free (3,0) over a wall at (4,0) qualifies when (4,1) is
	/// fixed, since (4,-1) counts as blocked.
	/// </summary>
	private bool IsCubeNeedAVolution(int xCo, int yCo) {
		int tmpX, tmpY;
		// find a place below which do not have any Cubes.
		bool debug1 = false;
		if (debug1) {
			Debug.Log("DoNotHaveCubesAbove   enter [" + xCo + "," + yCo + "]");
		}
		
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		if (xCo == row - 1) {
			return false;
		}
		
		if (IsCubeVolumOut(xCo + 1, yCo, out tmpX, out tmpY)) {
			return false;
		}
		
		// not fall and under is a wall block
		if (!IsCubeFixed(xCo, yCo) && IsCubeFixed(xCo + 1, yCo)
			&& IsCubeFixedOrOutSide(xCo + 1, yCo - 1)
			&& IsCubeFixedOrOutSide(xCo + 1, yCo + 1)) {		
			if (debug1) {
			  Debug.Log("DoNotHaveCubesAbove  FALSE  wall block");
			}
			return true;
		}else {
			return false;
		}			
	}
	
	/// <summary>
	/// True only for the four bowling codes 765 to 768 on the board; off-board coordinates give
	/// false.
	/// </summary>
	private bool IsCubeBowling(int xCo, int yCo) {
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		// bowling body or line!!!
		if (_data[xCo, yCo] == 765 || _data[xCo, yCo] == 766 ||
			_data[xCo, yCo] == 767 || _data[xCo, yCo] == 768) {				
			return true;
		}

		
		return false;
	}
	
	/// <summary>
	/// Off-board coordinates count as not fixed here, unlike IsCubeFixedOrOutSide, which treats
	/// them as blocked.
	/// </summary>
	private bool IsCubeFixed(int xCo, int yCo) {
		// if x out of bounds, return false 
		if (xCo < 0 || xCo >= row) {
			return false;
		}
		if (yCo < 0 || yCo >= colum) {
			return false;
		}
		
		return IsCubeWallEx(_data[xCo, yCo]);
	}
	
	private bool IsCubeFixedOrOutSide(int xCo, int yCo) {
		// if x out of bounds, return true 
		if (xCo < 0 || xCo >= row) {
			return true;
		}
		if (yCo < 0 || yCo >= colum) {
			return true;
		}
		
		return IsCubeWallEx(_data[xCo, yCo]);
	}	
	
	/// <summary>
	/// Broader test used by CheckEmptyTiles. Off-board cells, 13, fixed codes, mushrooms 8 to 12,
	/// bugs 27 to 31 and the listed piece ranges all count as blocking.
	/// </summary>
	private bool IsCubeFixedOrOutSideOrEmpty(int xCo, int yCo) {
		// if x out of bounds, return true 
		if (xCo < 0 || xCo >= row) {
			return true;
		}
		if (yCo < 0 || yCo >= colum) {
			return true;
		}
		
		if (_data[xCo, yCo] == 13) {
			return true;
		}

		// empty
		if (IsCubeWallEx(_data[xCo, yCo])) {
			return true;
		}
		
		// cube
		if (_data[xCo, yCo] == 8 || _data[xCo, yCo] == 9 || _data[xCo, yCo] == 10
			|| _data[xCo, yCo] == 11 || _data[xCo, yCo] == 12) {
			return true;				
		}
		
		// bugs
		if (_data[xCo, yCo] >= 27 && _data[xCo, yCo] <= 31) {
			return true;				
		}
		
		// fixed items
		if (_data[xCo, yCo] >= 36 && _data[xCo, yCo] <= 38) {
			return true;				
		}
		if (_data[xCo, yCo] >= 39 && _data[xCo, yCo] <= 58) {
			return true;				
		}							
		if (_data[xCo, yCo] >= 60 && _data[xCo, yCo] <= 63) {
			return true;				
		}							
		if (_data[xCo, yCo] >= 66 && _data[xCo, yCo] <= 85) {
			return true;				
		}
		if (_data[xCo, yCo] >= 90 && _data[xCo, yCo] <= 92) {
			return true;
		}
		if (_data[xCo, yCo] >= 96 && _data[xCo, yCo] <= 110) {
			return true;
		}
		if (_data[xCo, yCo] >= 602 && _data[xCo, yCo] <= 622) {
			return true;
		}
		if (_data[xCo, yCo] >= 635 && _data[xCo, yCo] <= 646) {
			return true;
		}
		if (_data[xCo, yCo] >= 647 && _data[xCo, yCo] <= 658) {
			return true;
		}
		if (_data[xCo, yCo] >= 659 && _data[xCo, yCo] <= 662) {
			return true;
		}
		if (_data[xCo, yCo] >= 666 && _data[xCo, yCo] <= 713) {
			return true;
		}
		if (_data[xCo, yCo] >= 721 && _data[xCo, yCo] <= 744) {
			return true;
		}
		if (_data[xCo, yCo] >= 765 && _data[xCo, yCo] <= 785) {
			return true;
		}
		if (_data[xCo, yCo] == 759 || _data[xCo, yCo] == 790 || _data[xCo, yCo] == 787 || _data[xCo, yCo] == 788) {
			return true;
		}
		
		return false;
	}
	
	private bool IsFallableCube(int xCo, int yCo) {
		// if x out of bounds, return false 
		if (xCo < 0 || xCo > row) {
			return false;
		}
		if (yCo < 0 || yCo > colum) {
			return false;
		}
		
		if (IsCubeWallEx(_data[xCo, yCo])) {
			return false;
		}
		return true;
	}	
	
	/// <summary>
	/// Decodes a link entry at (x, y). A value of 10000 points at the cell above, and a positive
	/// value v points at (v / 100, v % 100). Returns false with (0, 0) when the layer is null, the
	/// cell is off the board or the cell has no entry.
	/// </summary>
	private bool IsCubeVolumIn(int x, int y, out int nextX, out int nextY) {
		nextX = nextY = 0;
		if (_dataVolution == null) {
			return false;
		}
		if (x < 0 || x >= row) {
			return false;
		}
		if (y < 0 || y >= colum) {
			return false;
		}
				
		if (_dataVolution[x, y] == 10000) {
			// the same volution
			nextX = x - 1;
			nextY = y;
			return true;
		}else if (_dataVolution[x, y] > 0) {
			// a volution in
			nextX = _dataVolution[x, y] / 100;
			nextY = _dataVolution[x, y] % 100;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Decodes a link exit. A value of 10000 points at the cell below, and a negative value -v
	/// points at (v / 100, v % 100), the entry cell AddVolution paired with it.
	/// </summary>
	private bool IsCubeVolumOut(int x, int y, out int prevX, out int prevY) {
		prevX = prevY = 0;
		if (_dataVolution == null) {
			return false;
		}
		if (x < 0 || x >= row) {
			return false;
		}
		if (y < 0 || y >= colum) {
			return false;
		}
		
		if (_dataVolution[x, y] == 10000) {
			// the same volution
			prevX = x + 1;
			prevY = y;
			return true;
		}else if (_dataVolution[x, y] < 0) {
			// a volution out
			prevX = -_dataVolution[x, y] / 100;
			prevY = -_dataVolution[x, y] % 100;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Dispatches a target code to its placement routine. Codes 663 and 786, and any code not
	/// listed, place nothing.
	/// </summary>
	private void AddTargetItems(int stage, int target) {
		if (target == 8) { // mushroom
			AddTargetItemsMushroom(stage);
		}
		if (target == 745) { // ball
			AddTargetItemsBall(stage);
		}
		if (target == 747) { // piggy
			AddTargetItemsPiggy(stage);
		}
		if (target == 663) { // Key
		}
		if (target == 666) { // foam
			AddTargetItemsFoam(stage);
		}
		if (target == 786) { // monkey
		}
		if (target == 787) { // spread ice 2
			AddTargetItemsSpeardIce(stage);
		}
		if (target == 716) { // hat candy
			AddTargetItemsCandy(stage);
		}
		if (target == 752) { // baby bug hat
			AddTargetItemsHat(stage);
		}
		if (target == 38) { // pink flower
			AddTargetItemsFlower(stage);
		}
		if (target == 751) { // UFO
			AddTargetItemsUFO(stage);
		}
		if (target == 763) { // eggy
			AddTargetItemsEggy(stage);
		}
		if (target == 702) { // foam fix
			AddTargetItemsFoamFix(stage);
		}
		if (target == 765) { // bowling
			AddTargetItemsBowling(stage);
		}
		if (target == 759) { // wind mill
			AddTargetItemsWindmill(stage);
		}
		if (target == 18) { // bug with mud
			AddTargetItemsMud(stage);
		}
	}
	
	/// <summary>
	/// The placement probes below walk to the next empty cell, so they stop placing once the
	/// board has none left.
	/// </summary>
	private bool HasEmptyCell() {
		for (int x = 0; x < row; x++) {
			for (int y = 0; y < colum; y++) {
				if (_data[x, y] == 0) {
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Places 1 to 6 windmills (code 790), probing from a random cell in the first half of the cell
	/// index range. Each one also writes 5 to the first cell of row + 2.
	/// </summary>
	private void AddTargetItemsWindmill(int stage) {
		int num = Random.Range(MIN_WINDMILL_NUM, MAX_WINDMILL_NUM);
		for (int i = 0; i < num; i++) {
			int tmp = Random.Range(0, row * colum / 2);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				x = tmp / colum;
				y = tmp % colum;
			}
			this._data[x, y] = 790;
			
			this._data[row + 2, 0] = 5;  // the last one is end flag of level
		}
	}
	
	/// <summary>
	/// Places 1 to 4 bowling pieces, each a 2x2 block: 765 at (x, y), 766 at (x, y + 1), 767 at (x
	/// + 1, y) and 768 at (x + 1, y + 1). The last-row and last-column tests come before the x + 1
	/// and y + 1 reads in the probe condition, so short-circuit evaluation keeps y + 1 within the
	/// columns.
	/// </summary>
	private void AddTargetItemsBowling(int stage) {
		bool debug1 = false;
		int tmp, number;
		int num = Random.Range(MIN_BOWLING_NUM, MAX_BOWLING_NUM);
		for (int i = 0; i < num; i++) {
			tmp = Random.Range(0, row * colum);
			number = 0;
			int x = tmp / colum;
			int y = tmp % colum;
			if (debug1) {
				Debug.Log("AddTargetItemsBowling  random xy=[" + x + "," + y + "]");
			}
			// A bowling piece needs a free 2x2 block with no arrows, and it can't start on the
			// last row or column. After 1000 probes no such block is left, and no more pieces
			// are placed.
			while(this._data[x, y] != 0 || x == row - 1 || y == colum - 1
				|| this._data[x + 1, y] != 0 || this._data[x, y + 1] != 0 || this._data[x + 1, y + 1] != 0
				|| (_dataArrow != null && (_dataArrow[x, y] != 0 || _dataArrow[x + 1, y] != 0 || _dataArrow[x, y + 1] != 0 || _dataArrow[x + 1, y + 1] != 0)) ) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
				if (debug1) {
					Debug.Log("AddTargetItemsBowling  random xy=[" + x + "," + y + "]");
				}
				number += 1;
				if (number > 1000) {
					return;
				}
			}
			this._data[x, y] = 765;   // left , top
			this._data[x + 1, y] = 767; // left, bottom
			this._data[x, y + 1] = 766; // rigth, top
			this._data[x + 1, y + 1] = 768; // rigth, bottom
		}
	}
	
	/// <summary>
	/// Places 2 to 9 foam-fix pieces on free cells, each 702 or 703.
	/// </summary>
	private void AddTargetItemsFoamFix(int stage) {
		// foam fix,
		int tmp;
		int num = Random.Range(MIN_FOAMFIX_NUM, MAX_FOAMFIX_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			this._data[x, y] = 702 + Random.Range(0, 2);
		}
	}
	
	/// <summary>
	/// From STAGE_TO_USE_EGGY_SPOT, a 1-in-3 roll places 1 to 5 spots (764). Eggs (760, 4 to 15 of
	/// them) follow whenever no spots were placed, and with a further 1-in-3 chance when they were.
	/// </summary>
	private void AddTargetItemsEggy(int stage) {
		// should use pot or not
		bool usePot = false;
		
		int tmp = Random.Range(1, 4);
		if (tmp == 1 && stage >= STAGE_TO_USE_EGGY_SPOT) {
			// spot
			int num = Random.Range(MIN_EGGYPOT_NUM, MAX_EGGYPOT_NUM);
		
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 764;
			}
			
			usePot = true;
		}
		
		tmp = Random.Range(1, 4);
		if (!usePot || tmp == 1) {
			// egg
			int num = Random.Range(MIN_EGGY_NUM, MAX_EGGY_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 760;
			}
		}
	}
	
	/// <summary>
	/// Places 2 to 29 UFO pieces (750). Each probe starts in the first half of the cell index range
	/// but may wrap across the whole board.
	/// </summary>
	private void AddTargetItemsUFO(int stage) {
		// UFO game
		int tmp;
		int num = Random.Range(MIN_UFO_NUM, MAX_UFO_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row * colum/2);  // half level only for newUFO game!!!

			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			this._data[x, y] = 750;
		}
	}
	
	/// <summary>
	/// Places 1 to 29 flowers as code 36, which CheckGatherNumber counts for target 38.
	/// </summary>
	private void AddTargetItemsFlower(int stage) {
		// pink flower
		int tmp;
		int num = Random.Range(MIN_FLOWER_NUM, MAX_FLOWER_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			this._data[x, y] = 36;
		}
	}
	
	/// <summary>
	/// Places 1 to 5 hat pieces coded 753 to 757, each replaced by 788 with a 1-in-6 chance. All
	/// these codes are in IsCubeWallEx, so later passes treat them as fixed.
	/// </summary>
	private void AddTargetItemsHat(int stage) {
		int tmp;
		int num = Random.Range(MIN_HAT_NUM, MAX_HAT_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			
			// Make hat level
			_data[x, y] = 753 + Random.Range(0, 5);
			if (Random.Range(0, 6) == 1) {
				_data[x, y] = 788; // virus
			}
		}
	}
	
	/// <summary>
	/// From STAGE_TO_USE_CANDY_POT, a 1-in-2 roll places 2 to 9 cells with codes 721 to 743.
	/// Otherwise 2 to 5 cells of 717 are placed, and CheckGatherNumber then returns the default.
	/// </summary>
	private void AddTargetItemsCandy(int stage) {
		bool usePot = false;
		bool useBox = false;
		
		int tmp = Random.Range(1, 3);
		if (tmp == 1 && stage >= STAGE_TO_USE_CANDY_POT) {
			// candy kachong
			int num = Random.Range(MIN_CANDYPOT_NUM, MAX_CANDYPOT_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 721 + Random.Range(0, 23);
			}
			
			usePot = true;
		}
		
		tmp = Random.Range(1, 3);
		if (!usePot) {
			// candy basket
			int num = Random.Range(MIN_CANDYBOX_NUM, MAX_CANDYBOX_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 717;
			}	
			useBox = true;
		}
	}
	
	/// <summary>
	/// Places 2 to 11 cells of 787, which CheckGatherNumber counts directly.
	/// </summary>
	private void AddTargetItemsSpeardIce(int stage) {
		int tmp;
		// for spear ice 2
		int num = Random.Range(MIN_SPREADICE_NUM, MAX_SPREADICE_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			
			this._data[x, y] = 787;
		}
	}
	
	/// <summary>
	/// Places 4 to 23 foam pieces coded 666 to 700, or 780 to 784 with a 1-in-6 chance.
	/// </summary>
	private void AddTargetItemsFoam(int stage) {
		int tmp;
		int num = Random.Range(MIN_FOAM_NUM, MAX_FOAM_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			
			this._data[x, y] = 666+ Random.Range(0, 35);
			
			// video ads model
			if (Random.Range(0, 6) == 1) {
				_data[x, y] = 780 + Random.Range(0, 5);
			}
			
			// The last code of each block of six (666 to 671, 672 to 677, and so on) is folded
			// back to the block's first code; for example, 677 becomes 672.
			if (_data[x, y] == 671 ) {
				_data[x, y] = 666;
			}
			if (_data[x, y] == 677 ) {
				_data[x, y] = 672;
			}
			if (_data[x, y] == 683 ) {
				_data[x, y] = 678;
			}
			if (_data[x, y] == 689 ) {
				_data[x, y] = 684;
			}
			if (_data[x, y] == 695 ) {
				_data[x, y] = 690;
			}
			if (_data[x, y] == 701 ) {
				_data[x, y] = 696;
			}
			
			if (_data[x, y] == 785 ) {
				_data[x, y] = 780;
			}
		}
	}
	
	/// <summary>
	/// Places 4 to 14 piggies coded 747 to 749.
	/// </summary>
	private void AddTargetItemsPiggy(int stage) {
		int tmp;
		int num = Random.Range(MIN_PIGGY_NUM, MAX_PIGGY_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			
			tmp = Random.Range(0, row * colum);
			int x = tmp / colum;
			int y = tmp % colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
		
			this._data[x, y] = 747 + Random.Range(0, 3);
		}			
	}
	
	/// <summary>
	/// From STAGE_TO_USE_BALL_SPOT, a 1-in-3 roll places 1 to 3 ball spots (746). A separate 1-in-3
	/// roll sets the log flag in row + 1. Balls (745, 6 to 24 of them) are placed when that roll
	/// hits, or when neither a spot nor the log was used.
	/// </summary>
	private void AddTargetItemsBall(int stage) {
		// should use spot or not
		bool usePot = false;
		bool useLog = false;
		
		int tmp = Random.Range(1, 4);
		if (tmp == 1 && stage >= STAGE_TO_USE_BALL_SPOT) {
			// ball spot
			int num = Random.Range(MIN_BALLSPOT_NUM, MAX_BALLSPOT_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 746;
			}
			
			usePot = true;
		}
		
		tmp = Random.Range(1, 4);
		if (tmp == 1) {
			// ball log wood
			this._data[row + 1, colum - 1] = 745;
			useLog = true;
		}
		
		// tmp still holds the log roll here, so tmp == 1 means the log was chosen.
		if ((!usePot && !useLog) || tmp == 1) {
			// ball
			int num = Random.Range(MIN_BALL_NUM, MAX_BALL_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 745;
			}
		}
	}
		
	/// <summary>
	/// Washers (714, 1 to 5) from STAGE_TO_USE_WASHER and soap (715, 1 to 8) from STAGE_TO_USE_SOAP
	/// each need a 1-in-3 roll. The mud layer is built when neither was placed, or when the soap
	/// roll came up 1 even below the soap stage.
	/// </summary>
	private void AddTargetItemsMud(int stage) {
		// should use washer or soap
		bool usePot = false;
		bool useLog = false;
		
		int tmp = Random.Range(1, 4);
		if (tmp == 1 && stage >= STAGE_TO_USE_WASHER) {
			// use shower
			int num = Random.Range(MIN_WASHER_NUM, MAX_WASHER_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 714;
			}
			
			usePot = true;
		}
		
		tmp = Random.Range(1, 4);
		if (tmp == 1 && stage >= STAGE_TO_USE_SOAP) {
			// use soap
			int num = Random.Range(MIN_SOAP_NUM, MAX_SOAP_NUM);
			for (int i = 0; i < num && HasEmptyCell(); i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this._data[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._data[x, y] = 715;
			}
			
			useLog = true;
		}
		
		if ((!usePot && !useLog) || tmp == 1) {
			// use bug with mud
			
			// init mud data
			this._dataMud = new int[row, colum];
			
			// Mud lives in its own layer, so its 4 to 24 cells (codes 18 to 21) may cover cells
			// that already hold pieces. Only fixed cells, four-tile pieces and cells already muddy
			// are skipped.
			int num = Random.Range(MIN_MUD_NUM, MAX_MUD_NUM);
			for (int i = 0; i < num; i++) {
				tmp = Random.Range(0, row * colum);
				int x = tmp / colum;
				int y = tmp % colum;
				while (this.IsCubeWallEx(this._data[x, y]) ||
					IsCube4Tiles(_data[x, y]) ||
				    this._dataMud[x, y] != 0) {
					tmp += 1;
					if (tmp >= row * colum) {
						tmp = 0;
					}
					x = tmp / colum;
					y = tmp % colum;
				}
				this._dataMud[x, y] = 18 + Random.Range(0, 4);
			}
		}
	}

	/// <summary>
	/// Places 8 to 14 mushrooms coded 8 to 12, the codes CheckGatherNumber counts for target 8.
	/// </summary>
	private void AddTargetItemsMushroom(int stage) {
		int tmp;
		int num = Random.Range(MIN_MUSHROOM_NUM, MAX_MUSHROOM_NUM);
		for (int i = 0; i < num && HasEmptyCell(); i++) {
			tmp = Random.Range(0, row*colum);
			int x = tmp / this.colum;
			int y = tmp % this.colum;
			while (this._data[x, y] != 0) {
				tmp += 1;
				if (tmp >= row * colum) {
					tmp = 0;
				}
				x = tmp / colum;
				y = tmp % colum;
			}
			this._data[x, y] = 8 + Random.Range(0, 5);
		}				
	}
	
	private void OutputToFile(int stage){
	}
	
	/// <summary>
	/// Codes treated as fixed: walls (1) and the listed pieces. Arrows, chains and mud avoid them,
	/// and the volution and empty-tile passes count them as blocked.
	/// </summary>
	private bool IsCubeWallEx(int cubeType) {
		if (cubeType == 1 || cubeType == 59 || cubeType == 60 || cubeType == 61
			|| cubeType == 62 || cubeType == 63 || cubeType == 714 || cubeType == 715
		    || cubeType == 746 || cubeType == 764
			|| cubeType == 87 || cubeType == 88 || cubeType == 89 
			|| cubeType == 753 || cubeType == 754 || 
			cubeType == 755 || cubeType == 756 || cubeType == 757 
			|| cubeType == 758 || cubeType == 788 || cubeType == 717
			|| cubeType == 718 || cubeType == 719 || cubeType == 720
		) {
			return true; 
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Every code from 765 to 779. Arrows, chains and mud skip these cells.
	/// </summary>
	private bool IsCube4Tiles(int cubeType) {
		// 4 tile bowling, bridge, balloon
		if (cubeType == 765 || cubeType == 766 || cubeType == 767 || cubeType == 768
		    || cubeType == 773 || cubeType == 777 || cubeType == 778 || cubeType == 779
		    || cubeType == 775 || cubeType == 774 || cubeType == 776
		    || cubeType == 769 || cubeType == 771 || cubeType == 770 || cubeType == 772
		) {
			return true;
		}else {
			return false;
		}
	}	
	
	/// <summary>
	/// Tries the four neighbours in a random rotation and returns the first direction whose cell is
	/// on the board and neither fixed nor four-tile, or -1 when none qualifies. A neighbour already
	/// holding an arrow is still returned, and AddArrows then ends the path.
	/// </summary>
	private int GetAdjsentForArrow(int xCo, int yCo, out int outX, out int outY) {
		int r = Random.Range(0, 4);
		outX = outY = 0;
		for (int i = 0; i < 4; i++) {
			switch ((r + i) % 4) {
			case 0:
				outX = xCo;
				outY = yCo - 1;
				if (outY >= 0 && !IsCubeWallEx(_data[outX, outY]) && !IsCube4Tiles(_data[outX, outY])) {
					return DIRECTION_LEFT;
				}				
				break;
			case 1:
				outX = xCo + 1;
				outY = yCo;
				if (outX < row && !IsCubeWallEx(_data[outX, outY])  && !IsCube4Tiles(_data[outX, outY])) {
					return DIRECTION_UP;
				}					
				break;
			case 2:
				outX = xCo;
				outY = yCo + 1;
				if (outY < colum && !IsCubeWallEx(_data[outX, outY]) && !IsCube4Tiles(_data[outX, outY])) {
					return DIRECTION_RIGHT;
				}					
				break;
			case 3:
				outX = xCo - 1;
				outY = yCo;
				if (outX >= 0 && !IsCubeWallEx(_data[outX, outY])  && !IsCube4Tiles(_data[outX, outY])) {
					return DIRECTION_DOWN;
				}
				break;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Same search, but it refuses the step that would reverse the path; for example, after
	/// DIRECTION_RIGHT the left neighbour is never chosen.
	/// </summary>
	private int GetAdjsentForArrowExceptDirection(int direction, int xCo, int yCo, out int outX, out int outY) {
		int r = Random.Range(0, 4);
		outX = outY = 0;
		for (int i = 0; i < 4; i++) {
			switch ((r + i) % 4) {
			case 0:
				outX = xCo;
				outY = yCo - 1;
				if (outY >= 0 && !IsCubeWallEx(_data[outX, outY])  && !IsCube4Tiles(_data[outX, outY]) && direction != DIRECTION_RIGHT) {
					return DIRECTION_LEFT;
				}				
				break;
			case 1:
				outX = xCo + 1;
				outY = yCo;
				if (outX < row && !IsCubeWallEx(_data[outX, outY])  && !IsCube4Tiles(_data[outX, outY]) && direction != DIRECTION_DOWN) {
					return DIRECTION_UP;
				}					
				break;
			case 2:
				outX = xCo;
				outY = yCo + 1;
				if (outY < colum && !IsCubeWallEx(_data[outX, outY])  && !IsCube4Tiles(_data[outX, outY]) && direction != DIRECTION_LEFT) {
					return DIRECTION_RIGHT;
				}					
				break;
			case 3:
				outX = xCo - 1;
				outY = yCo;
				if (outX >= 0 && !IsCubeWallEx(_data[outX, outY])  && !IsCube4Tiles(_data[outX, outY]) && direction != DIRECTION_UP) {
					return DIRECTION_DOWN;
				}
				break;
			}
		}
		return -1;	
	}
}
