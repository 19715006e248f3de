/*
 * Builds a random level on a grid of cells and then spawns one prefab chunk for each filled cell.
 * Start allocates the grids and marks every cell None. FillMap then draws the layout into
 * roomTypes, and GenerateMap turns each cell into a chunk through a single Chunk component.
 * FillMap's steps share state through fields: early steps store the start cell and the final
 * room's entrance, and later steps read them, so the steps must run in this order. The layout is
 * first drawn with plain One, Hall and Entrance cells, and only at the end are these rewritten
 * into variants that record which neighbours are open.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ChunkDirector : MonoBehaviour {

	// Use this for initialization
	void Start () {

        // chunk1Object must carry a Chunk component. Every chunk spawned later goes through this
        // one Chunk instance.
        chunk1 = chunk1Object.GetComponent<Chunk>();
        // This single ChunkGenerationInfo is passed to every GenerateAtOnce call that GenerateMap
        // makes.
        currentChunkGenerationInfo = new ChunkGenerationInfo();

        //~~ set up the array of RoomType.~~
        roomTypes = new RoomType[mapWidth, mapHeight];
        // All four grids are mapWidth by mapHeight. They must exist before ClearChangeFlags and
        // CreateMap loop over them.
        doorXTypes = new DoorXType[mapWidth, mapHeight];
        doorYTypes = new DoorYType[mapWidth, mapHeight];
        flaggedToChange = new bool[mapWidth, mapHeight];

        ClearChangeFlags();

        // CreateMap writes RoomType.None into every cell, because the vacancy checks, the side
        // hallways and CreateFinalShaft all compare cells against None.
        CreateMap();

        FillMap();

        // GenerateMap must come after FillMap, since it spawns chunks from the final, converted
        // cell types.
        GenerateMap();
	}

    private void LoadChunkData()
    {

    }                      


	// Update is called once per frame
	void Update ()
    {
        if (firstFrame)
        {
            firstFrame = false;
                        
        }

	}

    void ClearChangeFlags()
    {
        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                flaggedToChange[i, j] = false;
            }
        }
    }

    /// <summary>
    /// Resets every cell of the room and door grids, so FillMap starts from an all-None map.
    /// </summary>
    void CreateMap()
    {
        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                roomTypes[i, j] = RoomType.None;
                doorXTypes[i, j] = DoorXType.None;
                doorYTypes[i, j] = DoorYType.None;
            }
        }
    }


    void FillMap()
    {
        CreateStartRoom();
        // The vertical shaft is laid before the final room, so the room's vacancy test places the
        // room around the shaft.
        CreateMainVerticalShaft();
        
        CreateFinalRoom();
        
        // This must follow CreateFinalRoom, because it reads finalEntrancePosition to stretch the
        // start row toward the entrance column.
        CreateMainHorizontalShaft();
      
        // The side hallways scan the start column for plain Hall cells, so they must run before
        // any hallway conversion renames those cells.
        CreateHorizontalShafts();
     

        // The final shaft fills only None cells and stops at the first occupied one, so it runs
        // after every structure it is meant to meet.
        CreateFinalShaft();

        //go through and check for empty hallways and convert them to hall variants

        ConvertHallways();

        //convert entrances into halls

        ConvertEntrancesToHalls();

        //for those new halls, again check for hallway conversions

        ConvertHallways();

        //now go back and check for empty rooms and convert them 

        ConvertRooms();
    }




    /// <summary>
    /// For each room cell (One or a One variant), looks only at the left and right neighbours. A
    /// room on the left gives One_Right, a room on the right gives One_Left, rooms on both sides
    /// give One_Middle, and a cell with neither keeps its type. Cells are rewritten in place during
    /// the scan, but a rewritten neighbour still counts as a room to RoomIsRoom, so the scan order
    /// does not change the result. Example: One cells at x 2, 3 and 4 of one row become One_Left,
    /// One_Middle and One_Right.
    /// </summary>
    void ConvertRooms()
    {
        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                if(RoomIsRoom(roomTypes[i,j]))
                {
                    int xCoord = i;
                    int yCoord = j;

                    bool upIsRoom = false;
                    bool downIsRoom = false;
                    bool leftIsRoom = false;
                    bool rightIsRoom = false;

                    xCoord += 1;
                    if (xCoord < mapWidth && RoomIsRoom(roomTypes[xCoord, yCoord]))
                    {
                        rightIsRoom = true;
                    }

                    xCoord = i - 1;
                    if (xCoord >= 0 && RoomIsRoom(roomTypes[xCoord, yCoord]))
                    {
                        leftIsRoom = true;
                    }

                    xCoord = i;
                    yCoord = j + 1;

                    if (yCoord < mapHeight && RoomIsRoom(roomTypes[xCoord, yCoord]))
                    {
                        upIsRoom = true;
                    }

                    yCoord = j - 1;

                    if (yCoord >= 0 && RoomIsRoom(roomTypes[xCoord, yCoord]))
                    {
                        downIsRoom = true;
                    }

                    // Each later assignment overrides the earlier ones, which is why the
                    // both-sides test has to come last.
                    if (leftIsRoom)
                    {
                        roomTypes[i, j] = RoomType.One_Right;
                    }

                    if (rightIsRoom)
                    {
                        roomTypes[i, j] = RoomType.One_Left;
                    }

                    if (leftIsRoom & rightIsRoom)
                    {
                        roomTypes[i, j] = RoomType.One_Middle;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Returns true for One and its three edge variants, and false for every other type, including
    /// Start.
    /// </summary>
    bool RoomIsRoom(RoomType theRoomType)
    {
        switch (theRoomType)
        {
            case RoomType.One:
                return true;

            case RoomType.One_Left:
                return true;

            case RoomType.One_Right:
                return true;

            case RoomType.One_Middle:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// For each hall cell, marks a side open when the neighbour on that side passes
    /// RoomIsEnterable, then chooses a variant. The if chain runs from fewer to more open sides, so
    /// the last test that matches wins. Example: with up, down and left open, the cell passes
    /// through Hall_Up, Hall_Down, Hall_Vertical, Hall_Up_Left and Hall_Down_Left, and ends as
    /// Hall_Vertical_Left. A cell with no open side, or with only one horizontal side open, keeps
    /// its current type.
    /// </summary>
    void ConvertHallways()
    {
        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                if (RoomIsHall(roomTypes[i,j]))
                {
                    int xCoord = i;
                    int yCoord = j;

                    bool upIsHall = false;
                    bool downIsHall = false;
                    bool leftIsHall = false;
                    bool rightIsHall = false;

                    // Each neighbour is checked against the grid edges first, so cells on the
                    // border simply see fewer open sides.
                    xCoord += 1;
                    if (xCoord < mapWidth && RoomIsEnterable(roomTypes[xCoord, yCoord]))
                    {
                        rightIsHall = true;
                    }

                     xCoord = i - 1;
                    if (xCoord >= 0 && RoomIsEnterable(roomTypes[xCoord, yCoord]))
                    {
                        leftIsHall = true;
                    }

                    xCoord = i;
                    yCoord = j + 1;

                    if (yCoord < mapHeight && RoomIsEnterable(roomTypes[xCoord, yCoord]))
                    {
                        upIsHall = true;
                    }

                    yCoord = j - 1;

                    if (yCoord >= 0 && RoomIsEnterable(roomTypes[xCoord, yCoord]))
                    {
                        downIsHall = true;
                    }

                    // Here "up" is the neighbour at y + 1 and "down" is the neighbour at y - 1.
                    if (upIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Up;
                    }

                    if (downIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Down;
                    }

                    if (upIsHall && downIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Vertical;
                    }

                    if (leftIsHall && rightIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Horizontal;
                    }

                    if (upIsHall && leftIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Up_Left;
                    }

                    if (upIsHall && rightIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Up_Right;
                    }

                    if (downIsHall && leftIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Down_Left;
                    }

                    if (downIsHall && rightIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Down_Right;
                    }

                    if (upIsHall && downIsHall && leftIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Vertical_Left;
                    }

                    if (upIsHall && downIsHall && rightIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Vertical_Right;
                    }

                    if (leftIsHall && rightIsHall && upIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Horizontal_Up;
                    }

                    if (leftIsHall && rightIsHall && downIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Horizontal_Down;
                    }

                    // The four-sided case is tested last so that it overrides every three-sided
                    // variant.
                    if (upIsHall && downIsHall && leftIsHall && rightIsHall)
                    {
                        roomTypes[i, j] = RoomType.Hall_Cross;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Covers plain Hall and its thirteen variants. Entrance is not included, which is why FillMap
    /// first turns entrances into Hall and then runs ConvertHallways a second time.
    /// </summary>
    bool RoomIsHall(RoomType theRoomType)
    {
        switch (theRoomType)
        {
            case RoomType.Hall:
                return true;

            case RoomType.Hall_Cross:
                return true;
		
			case RoomType.Hall_Horizontal:
                return true;

            case RoomType.Hall_Vertical:
                return true;

            case RoomType.Hall_Vertical_Left:
                return true;

            case RoomType.Hall_Vertical_Right:
                return true;

            case RoomType.Hall_Horizontal_Up:
                return true;

            case RoomType.Hall_Horizontal_Down:
                return true;

            case RoomType.Hall_Up:
                return true;

            case RoomType.Hall_Down:
                return true;

            case RoomType.Hall_Up_Left:
                return true;

            case RoomType.Hall_Up_Right:
                return true;

            case RoomType.Hall_Down_Left:
                return true;

            case RoomType.Hall_Down_Right:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Decides which neighbours open a side of a hall: every hall type, plus One and Start.
    /// One_Left, One_Middle, One_Right, Entrance, Three and Child all return false. Room cells are
    /// still plain One while halls are converted, because ConvertRooms runs last. An Entrance only
    /// becomes enterable after it has been turned into Hall.
    /// </summary>
    bool RoomIsEnterable(RoomType theRoomType)
    {
        switch (theRoomType)
        {
            case RoomType.One:
                return true;

            case RoomType.Start:
                return true;

            case RoomType.Hall:
                return true;

            case RoomType.Hall_Cross:
                return true;
		
			case RoomType.Hall_Horizontal:
                return true;

            case RoomType.Hall_Vertical:
                return true;

            case RoomType.Hall_Vertical_Left:
                return true;

            case RoomType.Hall_Vertical_Right:
                return true;

            case RoomType.Hall_Horizontal_Up:
                return true;

            case RoomType.Hall_Horizontal_Down:
                return true;

            case RoomType.Hall_Up:
                return true;

            case RoomType.Hall_Down:
                return true;

            case RoomType.Hall_Up_Left:
                return true;

            case RoomType.Hall_Up_Right:
                return true;

            case RoomType.Hall_Down_Left:
                return true;

            case RoomType.Hall_Down_Right:
                return true;

            default:
                return false;
        }
    }

    /// <summary>
    /// Turns each Entrance cell into plain Hall, so that the second ConvertHallways pass links the
    /// final shaft and the halls next to it.
    /// </summary>
    void ConvertEntrancesToHalls()
    {
        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {
                if (roomTypes[i, j] == RoomType.Entrance)
                {
                    roomTypes[i, j] = RoomType.Hall;
                }
            }
        }
    }


    /// <summary>
    /// GetRoomCenterPosition(1, 3) gives x of 6 plus 0..2 minus 1, that is 5..7, and y of 10 plus
    /// 0..2 minus 1, that is 9..11. The position is stored for both main shafts and for
    /// CreateHorizontalShafts.
    /// </summary>
    void CreateStartRoom()
    {
        //start somewhere in the middle of the top

        Vector2 startPosition = GetRoomCenterPosition(1, 3);

        roomTypes[(int)startPosition.x, (int)startPosition.y] = RoomType.Start;
        this.startPosition = startPosition;
    }

    void CreateMainVerticalShaft()
    {
        // Random.Range with int arguments excludes the maximum, so each run of the vertical shaft
        // is 6..11 cells long. The start cell itself is never written.
        int length = UnityEngine.Random.Range(6, 12);

        int startX = (int)startPosition.x;
        int startY = (int)startPosition.y;

        // Example: startY 10 with length 11 would reach y 21. Length becomes 20 - 10 - 1 = 9,
        // which fills y 11..19.
        if (startY + length > mapHeight - 1)
        {
            //don't want it to be longer than the height
            length = mapHeight - startY - 1;
        }

        for (int i = 1; i <= length; i++)
        {
            roomTypes[startX, startY + i] = RoomType.Hall;
        }

        length = UnityEngine.Random.Range(6, 12);

        // A downward run that would pass row 0 is cut to startY cells, so it ends exactly at row
        // 0. Example: startY 9 with length 11 fills y 8 down to 0.
        if (startY - length < 0)
        {
            length = startY;
        }

        for (int i = length; i > 0; i--)
        {
            roomTypes[startX, startY - i] = RoomType.Hall;
        }
    }

    /// <summary>
    /// Lays a row of cells through the start row on each side of the start, each side 5..9 cells
    /// long. The cell next to the start becomes Hall and the farther cells become One. Cells are
    /// written whatever they currently hold.
    /// </summary>
    void CreateMainHorizontalShaft()
    {
        Boolean finalOnLeft = false;

        if (finalEntrancePosition.x < startPosition.x)
        {
            //final entrance is on the left
            finalOnLeft = true;
        }
        
        int length = UnityEngine.Random.Range(5, 10);

        int startX = (int)startPosition.x;
        int startY = (int)startPosition.y;

        int finalX = (int)finalEntrancePosition.x;
        int finalY = (int)finalEntrancePosition.y;


        if (startX - length < 0)
        {
            length = startX;
        }

        // Example: startX 6, finalX 1 and a rolled length of 3. The edge clamp does not apply, and
        // length becomes 5, which fills x 1..4 with One and x 5 with Hall. The row now reaches the
        // entrance column, where CreateFinalShaft will stop.
        if (finalOnLeft && length < startX - finalX)
        {
            length = startX - finalX;
        }

        for (int i = length; i > 0; i--)
        {
            if (i == 1)
            {
                roomTypes[startX - i, startY] = RoomType.Hall;
            }
            else
            {
                roomTypes[startX - i, startY] = RoomType.One;
            }
        }

        length = UnityEngine.Random.Range(5, 10);

        if (startX + length > mapWidth - 1)
        {
            length = mapWidth - startX - 1;
        }

        // This mirrors the left side. When finalX equals startX, neither side is stretched.
        if (!finalOnLeft && length < finalX - startX)
        {
            length = finalX - startX;
        }

        for (int i = 1; i <= length; i++)
        {
            if (i == 1)
            {
                roomTypes[startX + i, startY] = RoomType.Hall;
            }
            else
            {
                roomTypes[startX + i, startY] = RoomType.One;
            }
        }
    }

    /// <summary>
    /// Chooses branch points among the plain Hall cells of the start column and grows side hallways
    /// from each of them. The start cell holds Start rather than Hall, so it is never a branch
    /// point.
    /// </summary>
    void CreateHorizontalShafts()
    {
        int startX = (int)startPosition.x;

        int nextCounter;
        // nextCounter starts at 0 or 1, so the first or the second Hall cell scanning up from y 0
        // is picked. After each pick, 1..3 further Hall cells are skipped. Example: with the
        // counter at 0, the first Hall row is picked and the counter is reset to 2. The next two
        // Hall rows are then skipped, and the third is picked.
        nextCounter = UnityEngine.Random.Range(0, 2);

        for (int i = 0; i < mapHeight; i++)
        {

            if (roomTypes[startX,i] == RoomType.Hall)
            {
                if (nextCounter <= 0)
                {
                    Vector2 hallwayPosition = new Vector2(startX, i);
                    pointsOfInterest.Add(hallwayPosition);
                    nextCounter = UnityEngine.Random.Range(1, 4);
                }
                else
                {
                    nextCounter--;
                }
            }
        }

        foreach(Vector2 startPoint in pointsOfInterest)
        {
            // Random.Range(1, 4) yields 1..3, which map to left only, both sides, and right only.
            int howManyWays = UnityEngine.Random.Range(1, 4);
            Debug.Log(howManyWays);

            switch(howManyWays)
            {
                case 1:
                    //left only
                    CreateHallwayLeft(3, 8, startPoint);
                    break;

                case 2:
                    //left and right
                    CreateHallwayLeft(3, 8, startPoint);
                    CreateHallwayRight(3, 8, startPoint);
                    break;

                case 3:
                    //right only
                    CreateHallwayRight(3, 8, startPoint);
                    break;

                default:
                    //no ways out, dead end
                    break;
            }
        }
    }

    /// <summary>
    /// The length is min..max-1 (3..7 for the calls here) and is clamped to stop at x 0. Only None
    /// cells become One, so occupied cells are skipped over and the run continues past them.
    /// </summary>
    void CreateHallwayLeft(int min, int max, Vector2 theStartPoint)
    {
        int startX = (int)theStartPoint.x;
        int startY = (int)theStartPoint.y;

        int length = UnityEngine.Random.Range(min, max);

        if (startX - length < 0)
        {
            length = startX;
        }

        for (int i = length; i > 0; i--)
        {
            if (roomTypes[startX - i, startY] == RoomType.None)
            {
                roomTypes[startX - i, startY] = RoomType.One;
            }
        }
    }

    /// <summary>
    /// This mirrors CreateHallwayLeft, clamped at mapWidth - 1. Occupied cells are likewise left
    /// untouched.
    /// </summary>
    void CreateHallwayRight(int min, int max, Vector2 theStartPoint)
    {
        int startX = (int)theStartPoint.x;
        int startY = (int)theStartPoint.y;

        int length = UnityEngine.Random.Range(min, max);

        if (startX + length > mapWidth - 1)
        {
            //don't want it to be longer than the width
            length = mapWidth - startX - 1;
        }

        for (int i = 1; i <= length; i++)
        {
            if (roomTypes[startX + i, startY] == RoomType.None)
            {
                roomTypes[startX + i, startY] = RoomType.One;
            }
        }
    }

    /// <summary>
    /// Searches for a vacant 3 by 3 block near the top edge that also has a free cell below its
    /// middle column for the entrance.
    /// </summary>
    void CreateFinalRoom()
    {
        int size = 3;
        int offset = 4;

      

        Vector2 cornerPosition;
        Vector2 entrancePosition = Vector2.zero;
        int failSafeCounter = 20;

        //begin loop

        bool foundAnEntrance = false;

        while (true)
        {
            foundAnEntrance = false;

            // With size 3 and offset 4, the corner is the block's lowest-x, lowest-y cell. Its x
            // is 0..3 or 6..9 and its y is 14..17. The block is vacant only if all nine cells are
            // None and inside the grid.
            cornerPosition = GetRoomCornerPosition(size, offset);
            if (MapPositionIsVacant(size, cornerPosition))
            {
                // The entrance sits at (corner.x + 1, corner.y - 1), directly below the block's
                // middle column. That cell must also be None.
                entrancePosition = cornerPosition;
                entrancePosition.x += 1;
                entrancePosition.y -= 1;

                if (MapPositionIsVacant(1, entrancePosition))
                {
                    foundAnEntrance = true;
                    break;
                }
            }

            // The counter starts at 20 and the loop breaks once it drops below zero, so at most 21
            // sites are tried.
            failSafeCounter--;

            if (failSafeCounter < 0)
            {
                break;
            }
        }


        if (foundAnEntrance)
        {
            int cornerX = (int)cornerPosition.x;
            int cornerY = (int)cornerPosition.y;

            // The corner gets Three, which GenerateMap turns into the finalRoom prefab. The other
            // eight cells become Child, which GenerateMap skips, so that one prefab stands for the
            // whole block.
            roomTypes[cornerX, cornerY] = RoomType.Three;

            //go through and set the room positions
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    if (!(i == 0 && j == 0))
                    {
                        //the first one is automatically covered by cornerRoom
                        roomTypes[i + (int)cornerPosition.x, j + (int)cornerPosition.y] = RoomType.Child;
                    }
                }
            }

            roomTypes[(int)entrancePosition.x, (int)entrancePosition.y] = RoomType.Entrance;
        }

        // This is stored even when no site was found. In that case it holds the last entrance
        // candidate that was tested, or (0, 0) if no block was ever vacant.
        finalEntrancePosition = entrancePosition;
    }

    /// <summary>
    /// Walks down (decreasing y) from the entrance, turning None cells into Hall until it meets the
    /// first occupied cell. The Entrance cell itself is left as it is. When the entrance column
    /// differs from the start column, CreateMainHorizontalShaft has already filled that column on
    /// the start row, so the walk ends there at the latest.
    /// </summary>
    void CreateFinalShaft()
    {
        int entranceX = (int)finalEntrancePosition.x;
        int shaftY = (int)finalEntrancePosition.y;

        while (true)
        {
            shaftY--;

            if (roomTypes[entranceX, shaftY] == RoomType.None)
            {
                roomTypes[entranceX, shaftY] = RoomType.Hall;
            }
            else
            {
                break;
            }
        }
    }

    /// <summary>
    /// Rerolls a corner from GetRoomCornerPosition while the square block there is not vacant.
    /// foundEntrance ends false only when the retry counter drops below zero, and in that case no
    /// cells are written.
    /// </summary>
    void CreateRoom(RoomType theRoomType, int theSize, Vector2 theEntrancePosition, int theMaxOffset, int theNumberOfAttempts)
    {
        int size = theSize;
        int offset = theMaxOffset;

        Vector2 cornerPosition = GetRoomCornerPosition(size, offset);

        int attempts = theNumberOfAttempts;

        bool foundEntrance = true;

        //now we need to check for a vacant open space for the position to be

        while (!MapPositionIsVacant(size, cornerPosition))
        {
            foundEntrance = false;
            //run the check again, with a different position
            cornerPosition = GetRoomCornerPosition(size, offset);

            attempts--;

            if (attempts < 0)
            {
                break;
            }

            foundEntrance = true;
        }




        Debug.Log(foundEntrance);
        if (foundEntrance)
        {
            RoomType currentRoomType = roomTypes[(int)cornerPosition.x, (int)cornerPosition.y];

            currentRoomType = RoomType.Two;

            //go through and set the room positions
            for (int i = 0; i < size; i++)
            {
                for (int j = 0; j < size; j++)
                {
                    if (!(i == 0 && j == 0))
                    {
                        //the first one is automatically covered by cornerRoom
                        roomTypes[i + (int)cornerPosition.x, j + (int)cornerPosition.y] = RoomType.Child;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts how many of the four direct neighbours hold theType, giving 0..4. Neighbours that
    /// fall outside the grid are skipped.
    /// </summary>
    int GetNumberOfSurrounding(Vector2 thePosition, RoomType theType)
    {
        int numberOfType = 0;

        int posX = (int)thePosition.x;
        int posY = (int)thePosition.y;

        if (posX + 1 < mapWidth)
        {
            if (roomTypes[posX + 1, posY] == theType)
            {
                numberOfType++;
            }
        }

        if (posX - 1 >= 0)
        {
            if (roomTypes[posX - 1, posY] == theType)
            {
                numberOfType++;
            }
        }

        if (posY + 1 < mapHeight)
        {
            if (roomTypes[posX, posY + 1] == theType)
            {
                numberOfType++;
            }
        }

        if (posY - 1 >= 0)
        {
            if (roomTypes[posX, posY - 1] == theType)
            {
                numberOfType++;
            }
        }

        return numberOfType;
    }

    /// <summary>
    /// Picks the corner of a block that lies 0..maxOffset-1 rows below the top edge and the same
    /// distance in from the left or right edge. MathfExtended.PercentChance chooses which edge.
    /// Example with size 3 and maxOffset 4: a left corner has x 0..3, a right corner has x 11 - 2 -
    /// offset = 9..6, and y is 19 - 2 - offset = 17..14. The block therefore never crosses the top
    /// or right edge.
    /// </summary>
    Vector2 GetRoomCornerPosition(int theRoomSize, int maxOffset)
    {
        Vector2 position = Vector2.zero;


        int xOffsetDistance = UnityEngine.Random.Range(0, maxOffset);
        int yOffsetDistance = UnityEngine.Random.Range(0, maxOffset);


        bool isLeftOfCenter = MathfExtended.PercentChance(0.5f);

        if (isLeftOfCenter)
        {

            position.x = 0 + xOffsetDistance;
        }
        else
        {
            position.x = (mapWidth - 1) - (theRoomSize - 1) - xOffsetDistance;
        }

        position.y = (mapHeight - 1) - (theRoomSize - 1) - yOffsetDistance;



        return position;
    }

    Vector2 GetRoomCenterPosition(int theRoomSize, int theOffsetRange)
    {
        Vector2 position = Vector2.zero;

        // The offset range is centered with integer division. For theOffsetRange 3,
        // Random.Range(0, 3) - 1 gives -1..1 around the grid middle (6, 10).
        position.x = mapWidth / 2 + UnityEngine.Random.Range(0, theOffsetRange) - (theOffsetRange / 2);
        position.y = mapHeight / 2 + UnityEngine.Random.Range(0, theOffsetRange) - (theOffsetRange / 2);

        UnityEngine.Mathf.Clamp(position.x, 0, mapWidth);
        UnityEngine.Mathf.Clamp(position.y, 0, mapHeight);

        return position;
    }

    /// <summary>
    /// Tests the theRoomSize square whose lowest corner is theRoomPosition. Any cell past the right
    /// or top edge returns false, as does any cell that is not None. A size of 1 tests a single
    /// cell.
    /// </summary>
    bool MapPositionIsVacant(int theRoomSize, Vector2 theRoomPosition)
    {
        for (int i = 0; i < theRoomSize; i++)
        {
            for (int j = 0; j < theRoomSize; j++)
            {

                if (i + (int)theRoomPosition.x > mapWidth - 1 || j + (int)theRoomPosition.y > mapHeight - 1)
                {
                    Debug.Log("out of bounds");
                    return false;
                }

                if (roomTypes[(int)theRoomPosition.x + i, (int)theRoomPosition.y + j] != RoomType.None)
                {
                    return false;
                }
            }
        }

        return true;
    }

    /// <summary>
    /// Spawns one chunk for each cell, spacing cells 16 world units apart. For example, cell (3, 5)
    /// is placed at (48, 80). Only element 0 of each prefab array is read, so each array that is
    /// used needs at least one entry whose chunkObject carries a ChunkInfo. None, Child and any
    /// type without a case produce nothing.
    /// </summary>
    void GenerateMap()
    {


        for (int i = 0; i < mapWidth; i++)
        {
            for (int j = 0; j < mapHeight; j++)
            {

                // These offsets go into fields because GenerateChunk reads them from there instead
                // of taking them as parameters.
                xPosition = i * 16;
                yPosition = j * 16;

                switch (roomTypes[i,j])
                {
                    case RoomType.None:
                        break;

                    case RoomType.One:
                        GenerateChunk(ChunkInfoFromGameObject(room1[0].chunkObject));
                        break;

                    case RoomType.One_Left:
                        GenerateChunk(ChunkInfoFromGameObject(room1Left[0].chunkObject));
                        break;

                    case RoomType.One_Middle:
                        GenerateChunk(ChunkInfoFromGameObject(room1MiddleX[0].chunkObject));
                        break;

                    case RoomType.One_Right:
                        GenerateChunk(ChunkInfoFromGameObject(room1Right[0].chunkObject));
                        break;

                    // After FillMap, a cell is still plain Hall only if it had no open side or a
                    // single horizontal one. Both Hall and Entrance use the cross piece.
                    case RoomType.Hall:
                        GenerateChunk(ChunkInfoFromGameObject(hallCross[0].chunkObject));
                        break;

                    case RoomType.Hall_Cross:
                        GenerateChunk(ChunkInfoFromGameObject(hallCross[0].chunkObject));
                        break;

                    case RoomType.Hall_Vertical:
                        GenerateChunk(ChunkInfoFromGameObject(hallVertical[0].chunkObject));
                        break;

                    case RoomType.Hall_Horizontal:
                        GenerateChunk(ChunkInfoFromGameObject(hallHorizontal[0].chunkObject));
                        break;

                    case RoomType.Hall_Vertical_Left:
                        GenerateChunk(ChunkInfoFromGameObject(hallUDL[0].chunkObject));
                        break;

                    case RoomType.Hall_Vertical_Right:
                        GenerateChunk(ChunkInfoFromGameObject(hallUDR[0].chunkObject));
                        break;

                    case RoomType.Hall_Horizontal_Up:
                        GenerateChunk(ChunkInfoFromGameObject(hallLRU[0].chunkObject));
                        break;

                    case RoomType.Hall_Horizontal_Down:
                        GenerateChunk(ChunkInfoFromGameObject(hallLRD[0].chunkObject));
                        break;

                    case RoomType.Hall_Up_Left:
                        GenerateChunk(ChunkInfoFromGameObject(hallUL[0].chunkObject));
                        break;

                    case RoomType.Hall_Up_Right:
                        GenerateChunk(ChunkInfoFromGameObject(hallUR[0].chunkObject));
                        break;

                    case RoomType.Hall_Down_Left:
                        GenerateChunk(ChunkInfoFromGameObject(hallDL[0].chunkObject));
                        break;

                    case RoomType.Hall_Down_Right:
                        GenerateChunk(ChunkInfoFromGameObject(hallDR[0].chunkObject));
                        break;

                    case RoomType.Hall_Up:
                        GenerateChunk(ChunkInfoFromGameObject(hallUp[0].chunkObject));
                        break;

                    case RoomType.Hall_Down:
                        GenerateChunk(ChunkInfoFromGameObject(hallDown[0].chunkObject));
                        break;

                    // The start cell reuses the first one-cell room prefab.
                    case RoomType.Start:
                        GenerateChunk(ChunkInfoFromGameObject(room1[0].chunkObject));
                        break;

                    // Three appears only at the final room's corner, so finalRoom is spawned at
                    // most once.
                    case RoomType.Three:
                        GenerateChunk(ChunkInfoFromGameObject(finalRoom));
                        break;

                    case RoomType.Entrance:
                        GenerateChunk(ChunkInfoFromGameObject(hallCross[0].chunkObject));
                        break;

                    default:
                        break;


                }
            }
        }
    }

    /// <summary>
    /// Moves the shared Chunk to the current cell's offsets and then generates. Because of this,
    /// every call must be preceded by setting xPosition and yPosition.
    /// </summary>
    void GenerateChunk(ChunkInfo theChunkInfo)
    {
        chunk1.xPosition = xPosition;
        chunk1.yPosition = yPosition;

        chunk1.GenerateAtOnce(theChunkInfo, currentChunkGenerationInfo);
    }

    ChunkInfo ChunkInfoFromGameObject(GameObject theObject)
    {
        // GetComponent returns null when the object has no ChunkInfo.
        return theObject.GetComponent<ChunkInfo>();
    }

    public GameObject chunk1Object;

    Chunk chunk1;

    /// <summary>
    /// This type is serializable so that inspector arrays can hold it. GenerateMap reads only
    /// chunkObject.
    /// </summary>
    [Serializable]
    public class Level
    {
        public GameObject chunkObject;
        public ChunkInfo chunkInfo;

    }

    [Serializable]
    public class Room
    {
        public GameObject chunkObject;
        public ChunkInfo chunkInfo;
    }

    /// <summary>
    /// The room1 array supplies both the One and Start cells. room1Left, room1MiddleX and
    /// room1Right supply the three edge variants.
    /// </summary>
    public Room[] room1;
    public Room[] room1Left;
    public Room[] room1MiddleX;
    public Room[] room1Right;
    public Room[] room1LeftET;
    public Room[] room1MiddleXET;
    public Room[] room1RightET;
    public Room[] room1LeftEL;
    public Room[] room1RightER;

    /// <summary>
    /// Each hall array holds the prefabs for one hall variant. The mapping from variant to array is
    /// in GenerateMap's switch.
    /// </summary>
    public Room[] hallVertical;
    public Room[] hallHorizontal;
    public Room[] hallUDL;
    public Room[] hallUDR;
    public Room[] hallCross;
    public Room[] hallUp;
    public Room[] hallDown;
    public Room[] hallLRU;
    public Room[] hallLRD;
    public Room[] hallUL;
    public Room[] hallUR;
    public Room[] hallDL;
    public Room[] hallDR;

    public GameObject vacantRoom;

    public GameObject finalRoom;

    /// <summary>
    /// The grid size in cells. At 16 units per cell, the map spans 192 by 320 world units. Start
    /// sizes every grid from these values.
    /// </summary>
    private int mapWidth = 12;
    private int mapHeight = 20;

    /// <summary>
    /// Filled by CreateHorizontalShafts with branch points on the start column.
    /// </summary>
    List<Vector2> pointsOfInterest = new List<Vector2>();

    bool firstFrame = true;

    /// <summary>
    /// Indexed as [x, y], with y + 1 treated as up by the conversion passes.
    /// </summary>
    RoomType[,] roomTypes;
    DoorXType[,] doorXTypes;
    DoorYType[,] doorYTypes;
    bool[,] flaggedToChange;

    int currentChunkWidth = 32;
    int currentChunkHeight = 32;

    /// <summary>
    /// World offsets passed from GenerateMap to GenerateChunk for the cell currently being spawned.
    /// </summary>
    int xPosition;
    int yPosition;

    ChunkGenerationInfo currentChunkGenerationInfo;


    //map generation info
    Vector2 startPosition = Vector2.zero;
    /// <summary>
    /// Set by CreateFinalRoom, and read by CreateMainHorizontalShaft and CreateFinalShaft.
    /// </summary>
    Vector2 finalEntrancePosition = Vector2.zero;


}
