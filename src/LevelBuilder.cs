/*
 * Builds a level scene from a LevelConfig. It sizes the LevelMap, computes an offset that shifts
 * config coordinates into non-negative map indices, and positions the camera and player. It then
 * takes each element from ObjectsPool, places it at its config position and records it in the map
 * grid at the shifted position. Buttons and levers are linked to bars only after every bar exists,
 * and pathfinding is set up last. The static flag and static offset let other code see whether
 * building is under way and which offset was used.
 */
using UnityEngine;

public class LevelBuilder : MonoBehaviour {

    private const string levelsPath = "Levels/";

    [SerializeField]
    private Camera gameCamera;
    [SerializeField]
    private LevelMap levelMap;
    [SerializeField]
    private ObjectsPool objectsPool;

    /// <summary>
    /// Shift added to config positions to get map indices; it is set in BuildLevel and stays
    /// static, so it holds the offset of the last level built.
    /// </summary>
    public static Vector2 mapOffset;

    private Field[,] mapArray;

    /// <summary>
    /// True only between the start and the end of BuildLevel.
    /// </summary>
    public static bool isDuringLevelBuilding = false;

    private enum ColliderLayer { Player, InteractiveElements, Enemies, Fields }

    private void Start() {
        objectsPool = GetComponentInChildren<ObjectsPool>();
        // A loaded level whose ID is 0 counts as none, so level 1 is loaded from Resources
        // instead.
        if (GameManager.Instance.LoadedLevel.ID != 0)
        {
            BuildLevel(GameManager.Instance.LoadedLevel);
        }
        else
        {
            BuildLevel(LoadLevel(1));
        }
    }
	
    private LevelConfig LoadLevel(int levelID) {
        // Loads the asset at Resources path "Levels/Level" plus the ID, e.g. "Levels/Level1";
        // Resources.Load returns null when no asset matches.
        return Resources.Load<LevelConfig>(levelsPath + "Level" + levelID);
    }

    private void BuildLevel(LevelConfig lc) {
        isDuringLevelBuilding = true;
        levelMap.InitSize(lc.mapSize);
        mapArray = levelMap.Map; 
        // Must be set before the first insertElementToMap call, because that method adds it to
        // every position.
        mapOffset = findMapOffset(lc);

        Vector3 startCameraPos = new Vector3(lc.startCameraPos.x, lc.startCameraPos.y, gameCamera.transform.position.z);
        gameCamera.GetComponent<CameraController>().StartPos = startCameraPos;
        gameCamera.transform.position = startCameraPos;

        // Camera limits use the map offset as the minimum and the largest wall coordinates as the
        // maximum.
        SetCameraBounds(lc, mapOffset);

        //Placing the player
        LevelMap.Player.transform.position = lc.startPos;
        LevelMap.Player.transform.position += new Vector3(0, 0, 0);
        // The transform keeps config coordinates while the map position is shifted; e.g. start
        // (-2, 1) with offset (3, 0) gives map position (1, 1).
        LevelMap.Player.MapPosition = lc.startPos + mapOffset;

        //Door
        Door door = FindObjectOfType<Door>();
        door.transform.position = lc.door;
        // The z shifts separate layers in depth: fields, water, checkpoint and button fields go to
        // 3, spiders to 2, and most other placed elements to 1.
        door.transform.position += new Vector3(0, 0, 1);
        insertElementToMap(door, lc.door);

        //Start door
        GameObject startDoor = GameObject.FindGameObjectWithTag("StartDoor");
        // The start door is only moved into place, never entered into the map.
        startDoor.transform.position = lc.startDoor;

        if (lc.treasureHolder.Count > 0) {
            // Only the first listed treasure holder position is used.
            TreasureHolder treasureHolder = objectsPool.GetTreasureHolder();
            treasureHolder.transform.position = lc.treasureHolder[0];
            insertElementToMap(treasureHolder, lc.treasureHolder[0]);
        }

        Wall wall;
        Transform wallsParent = GameObject.Find("Walls").transform;
        // Walls are placed and parented but never entered into the map grid.
        foreach (Vector2 w in lc.walls) {
            wall = objectsPool.getWall();
            // Pooled objects arrive inactive and must be activated here; while inactive, the pool
            // would hand out the same object again.
            wall.gameObject.SetActive(true);
            wall.transform.position = w;
            wall.transform.SetParent(wallsParent);
        }

        Field field;
        Transform fieldsParent = GameObject.Find("Fields").transform;
        // Fields go in before the elements placed after them, since inserting a non-field element
        // writes into the Field already stored at its cell.
        foreach (Vector2 f in lc.fields) {
            field = objectsPool.getField();
            field.gameObject.SetActive(true);
            field.transform.position = f;
            field.transform.position += new Vector3(0, 0, 3);
            
            field.transform.SetParent(fieldsParent);            
            insertElementToMap(field, f);
        }

        Transform elementParent = GameObject.Find("Elements").transform;
        WaterField waterField;
        foreach (Vector2 f in lc.waterFields)
        {
            waterField = objectsPool.GetWaterField();
            waterField.gameObject.SetActive(true);
            waterField.transform.position = f;
            waterField.transform.position += new Vector3(0, 0, 3);

            waterField.transform.SetParent(elementParent);
            insertElementToMap(waterField, f);
        }
        
        CheckpointField checkpointField;
        foreach (Vector2 f in lc.checkpointFields)
        {
            checkpointField = objectsPool.getCheckpointField();
            checkpointField.gameObject.SetActive(true);
            checkpointField.transform.position = f;
            checkpointField.transform.position += new Vector3(0, 0, 3);

            checkpointField.transform.SetParent(elementParent);
            insertElementToMap(checkpointField, f);
        }

        Bars bars;
        // All bars are inserted before buttons, levers and circle levers, which find their bars by
        // map position in setBarsBasedOnPositions.
        foreach (BarsConfig barsConf in lc.bars) {
            bars = objectsPool.getBars();
            bars.transform.position = barsConf.pos;
            bars.CloseDirection = barsConf.closeDirection;
            bars.transform.SetParent(elementParent);
            insertElementToMap(bars, barsConf.pos);
            // initState runs only after the bars have their close direction and map position.
            bars.initState(barsConf.opened);
        }

        ButtonField buttonField;
        foreach (MechanismConfig conf in lc.buttonFields) {
            buttonField = objectsPool.getButtonField();
            buttonField.transform.position = conf.pos + new Vector2(0,0);
            buttonField.transform.position += new Vector3(0, 0, 3);
            buttonField.transform.SetParent(elementParent);

            //insert appropriate bars objects into newly created buttonField
            setBarsBasedOnPositions(buttonField.Bars, conf.bars);
            insertElementToMap(buttonField, conf.pos);
        }

        Rock rock;
        foreach (Vector2 pos in lc.rocks) {
            rock = objectsPool.getRock();
            rock.transform.position = pos + new Vector2(0, 0);
            rock.transform.position += new Vector3(0, 0, 1);
            rock.transform.SetParent(elementParent);
            insertElementToMap(rock, pos);
        }

        Key chest;
        foreach (Vector2 pos in lc.chests) {
            chest = objectsPool.getChest();
            chest.transform.position = pos + new Vector2(0, 0);
            chest.transform.position += new Vector3(0, 0, 1);
            chest.transform.SetParent(elementParent);
            insertElementToMap(chest, pos);
        }
        
        EvilLaserSource laser;
        foreach (Vector2 pos in lc.evilLasers) {
            laser = objectsPool.GetEvilLaser();
            
            laser.transform.position = pos + new Vector2(0, 0);
            
            laser.transform.position += new Vector3(0, 0, 1);
            laser.transform.SetParent(elementParent);
            insertElementToMap(laser, pos);
        }
        
        Web web;
        foreach (WebConfig conf in lc.webs)
        {
            web = objectsPool.GetWeb();
            web.transform.position = conf.pos;
            web.transform.SetParent(elementParent);
            web.SetSpriteByConfig(conf);
        }

        Lever lever;
        foreach (MechanismConfig conf in lc.levers) {
            lever = objectsPool.getLever();
            lever.transform.position = conf.pos + new Vector2(0, 0);
            lever.transform.position += new Vector3(0, 0, 1);
            lever.transform.SetParent(elementParent);

            //insert appropriate bars objects into newly created lever
            setBarsBasedOnPositions(lever.Bars, conf.bars);
            insertElementToMap(lever, conf.pos);
        }

        CircleLever circleLever;
        foreach (CircleLeverConfig conf in lc.circleLevers) {
            circleLever = objectsPool.getCircleLever();
            circleLever.transform.position = conf.pos + new Vector2(0, 0);
            circleLever.transform.position += new Vector3(0, 0, 1);
            circleLever.transform.SetParent(elementParent);

            // A circle lever gets its state count and four bars lists, one for each state index
            // from 0 to 3.
            circleLever.StatesCount = conf.statesCount;
            setBarsBasedOnPositions(circleLever.Bars0, conf.barsState0);
            setBarsBasedOnPositions(circleLever.Bars1, conf.barsState1);
            setBarsBasedOnPositions(circleLever.Bars2, conf.barsState2);
            setBarsBasedOnPositions(circleLever.Bars3, conf.barsState3);

            insertElementToMap(circleLever, conf.pos);
        }

        Transform spidersParent = GameObject.Find("Spiders").transform;
        Spider spider;
        foreach (SpiderConfig spiderConf in lc.spiders) {
            spider = objectsPool.getSpider();
            spider.transform.position = spiderConf.pos + new Vector2(0, 0);
            spider.transform.position += new Vector3(0, 0, 2);
            spider.transform.SetParent(spidersParent);
            //Copying list
            spider.PathPoints = new System.Collections.Generic.List<Vector2>(spiderConf.pathPoints);

            insertElementToMap(spider, spiderConf.pos);
            spider.gameObject.SetActive(true);
        }

        isDuringLevelBuilding = false;

        // Pathfinding is initialised only after every element is in the map and the building flag
        // is cleared.
        LevelMap.Player.GetComponent<PlayerMovement>().InitPathfinding();
    }

    /// <summary>
    /// Shifts a config position by mapOffset and stores the element in the grid: a Field becomes
    /// the cell itself, while any other element that occupies a field becomes that cell's
    /// ElemOnField. In both cases MapPosition gets the shifted position; e.g. pos (-3, 2) with
    /// offset (3, 0) lands at cell [0, 2].
    /// </summary>
    private void insertElementToMap(MapElement elem, Vector2 pos) {
        pos = new Vector2(pos.x + mapOffset.x, pos.y + mapOffset.y);
        // Reports the element name, shifted position and map dimensions when an index reaches past
        // the map size.
        if (pos.x >= mapArray.GetLength(0) || pos.y >= mapArray.GetLength(1)) {
            Debug.LogError("LevelBuilder.insertElementToMap: " + elem.name + " position out of map! " + pos + " where map size is " + string.Format("[{0}][{1}]",mapArray.GetLength(0), mapArray.GetLength(1)));
        }
        if (elem is Field) {
            // Coordinates are cast to int, so a fractional value such as 2.7 is truncated to 2.
            mapArray[(int)pos.x, (int)pos.y] = (Field)elem;
        } else if (elem.OccupiesField) {
            mapArray[(int)pos.x, (int)pos.y].ElemOnField = elem;
        }
        elem.MapPosition = pos;
    }

    //Level config fields with no coordinates given have default position (0,0)
    public Vector2 findMapOffset (LevelConfig lc) {
        float minX = 0,
                minY = 0;
        foreach (Vector2 w in lc.walls) {
            if (w.x < minX) {
                minX = w.x;
            }
            if (w.y < minY) {
                minY = w.y;
            }
        }

        if (lc.door.x < minX) {
            minX = lc.door.x;
        }
        if (lc.door.y < minY) {
            minY = lc.door.y;
        }
        
        return new Vector2(Mathf.Abs(minX), Mathf.Abs(minY));
    }

    /// <summary>
    /// Resolves each bars position, shifted by mapOffset, first through the LevelMap and otherwise
    /// by scanning every Bars in the scene for a matching MapPosition, which finds bars not stored
    /// as a field's element. Each result is appended to the given list, so a position with no bars
    /// adds null.
    /// </summary>
    private void setBarsBasedOnPositions(System.Collections.Generic.List<Bars> bars, System.Collections.Generic.List<Vector2> barsPos)
    {
        
        foreach (Vector2 barPos in barsPos)
        {
            if (levelMap.GetElement<Bars>(barPos + mapOffset) != null){
                bars.Add(levelMap.GetElement<Bars>(barPos + mapOffset));
            } else {
                var barsArray = FindObjectsOfType<Bars>();
                bars.Add(System.Array.Find<Bars>(barsArray, x => (x.MapPosition == barPos + mapOffset)));
            }
        }
    }

    private void SetCameraBounds(LevelConfig lc, Vector2 minOffset) {
        Vector2 maxOffset = GetMaxWallPos(lc);
        gameCamera.GetComponent<CameraController>().MaxLevelOffset = maxOffset;
        gameCamera.GetComponent<CameraController>().MinLevelOffset = minOffset;
    }

    /// <summary>
    /// The largest x and largest y are taken separately and may come from different walls; with no
    /// walls both stay at int.MinValue.
    /// </summary>
    private Vector2 GetMaxWallPos(LevelConfig lc) {
        float maxX = int.MinValue, maxY = int.MinValue;
        foreach (Vector2 w in lc.walls) {
            if (w.x > maxX) {
                maxX = w.x;
            }
            if (w.y > maxY) {
                maxY = w.y;
            }
        }
        return new Vector2(maxX, maxY);
    }
}
