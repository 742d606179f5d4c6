/*
 * Supplies level objects from serialized prefabs. Fields, walls and highlights come from pools
 * that Awake fills and that grow on demand. A get returns the first pooled object that is inactive
 * in the hierarchy, so the caller must activate it to claim it and deactivates it to give it back.
 * Every other getter creates a new copy of its prefab on each call.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectsPool : MonoBehaviour {

    [SerializeField]
    private Bars bars;
	[SerializeField]
	private Lever lever;
	[SerializeField]
	private CircleLever circleLever;
	[SerializeField]
	private ButtonField buttonField;
	[SerializeField]
	private Rock rock;
	[SerializeField]
	private Spider spider;

    [SerializeField]
    private WaterField waterField;

    [SerializeField]
    private CheckpointField checkpointField;

    [SerializeField]
    private Key chest;

    [SerializeField]
    private EvilLaserSource evilLaser;

    [SerializeField]
    private TreasureHolder treasureHolder;

    [SerializeField]
    private Field fieldPrefab;
    [SerializeField]
    private Wall wallPrefab;
    [SerializeField]
    private Web web;
    [SerializeField]
    private GameObject highlightPrefab;


    /// <summary>
    /// Number of objects created in Awake; zero means that pool grows only on demand.
    /// </summary>
    [SerializeField]
    private int fieldPoolSize;
    [SerializeField]
    private int wallPoolSize;
    [SerializeField]
    private int highlightPoolSize;
    /// <summary>
    /// Serialized, but Awake replaces these lists with new empty ones before filling them.
    /// </summary>
    [SerializeField]
    private List<Field> fieldPool;
    [SerializeField]
    private List<Wall> wallPool;
    [SerializeField]
    private List<GameObject> highlightPool;

    private void Awake() {
        fieldPool = new List<Field>();
        for (int i = 0; i < fieldPoolSize; i++) {
            addFieldToPool();
        }

        wallPool = new List<Wall>();
        for (int i = 0; i < wallPoolSize; i++) {
            addWallToPool();
        }

        highlightPool = new List<GameObject>();
        for (int i = 0; i < highlightPoolSize; i++) {
            addHighlightToPool();
        }
    }

    public Field getField(){
        for (int i = 0; i < fieldPool.Count; i++) {
            // Destroyed entries compare equal to null and are skipped; an object under an inactive
            // parent also counts as free, since activeInHierarchy is false for it.
            if (fieldPool[i] != null && !fieldPool[i].gameObject.activeInHierarchy) {
                return fieldPool[i];
            }
        }
        // When nothing is free a new copy is made; it is already in the pool but inactive, so a
        // second call before it is activated returns the same object.
        return addFieldToPool();
    }

    private Field addFieldToPool() {
        Field field = Instantiate(fieldPrefab);
        // Starts inactive so it counts as free until a caller activates it.
        field.gameObject.SetActive(false);
        fieldPool.Add(field);
        return field;
    }

    public Wall getWall() {
        for (int i = 0; i < wallPool.Count; i++) {
            if (wallPool[i] != null && !wallPool[i].gameObject.activeInHierarchy) {
                return wallPool[i];
            }
        }
        return addWallToPool();
    }

    private Wall addWallToPool() {
        Wall wall = Instantiate(wallPrefab);
        wall.gameObject.SetActive(false);
        wallPool.Add(wall);
        return wall;
    }

    public GameObject getHighlight() {
        for (int i = 0; i < highlightPool.Count; i++) {
            if (highlightPool[i] != null && !highlightPool[i].gameObject.activeInHierarchy) {
                return highlightPool[i];
            }
        }
        return addHighlightToPool();
    }

    private GameObject addHighlightToPool() {
        GameObject highlight = Instantiate(highlightPrefab);
        highlight.gameObject.SetActive(false);
        highlightPool.Add(highlight);
        return highlight;
    }
    
    /// <summary>
    /// Not pooled: this getter and each getter below create a fresh instance of their prefab on
    /// every call.
    /// </summary>
    public Rock getRock() {
        return Instantiate(rock);
    }
    public Key getChest() {
        return Instantiate(chest);
    }

	public Lever getLever() {
		return Instantiate(lever);
	}

	public CircleLever getCircleLever() {
		return Instantiate(circleLever);
	}

    public ButtonField getButtonField() {
        return Instantiate(buttonField);
    }

    public Bars getBars() {
        return Instantiate(bars);
    }
    
    public WaterField GetWaterField() {
        return Instantiate(waterField);
    }
    
    public EvilLaserSource GetEvilLaser() {
        return Instantiate(evilLaser);
    }

	public Spider getSpider() {
		return Instantiate(spider);
	}

    public CheckpointField getCheckpointField() {
        return Instantiate(checkpointField);
    }

    public Web GetWeb() {
        return Instantiate(web);
    }

    public TreasureHolder GetTreasureHolder() {
        return Instantiate(treasureHolder);
    }
}
