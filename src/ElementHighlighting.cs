/*
 * Places pooled highlight objects over a list of bars and later hides them, using the ObjectsPool
 * found in Awake. The elemsHighlighted flag makes a repeated call with the same state do nothing,
 * so highlights are shown at most once until they are hidden again.
 */
using UnityEngine;

public class ElementHighlighting : MonoBehaviour {

    private ObjectsPool objectPool;
    private GameObject[] activeHighlights;
    private bool elemsHighlighted;

    void Awake () {
        objectPool = FindObjectOfType<ObjectsPool>();
    }

    public void setHighlights(bool state, System.Collections.Generic.List<Bars> bars) {
        if (state && !elemsHighlighted) {
            if (activeHighlights == null || bars.Count > activeHighlights.Length) {
                activeHighlights = new GameObject[bars.Count];
            }
            for (int i = 0; i < bars.Count; i++) {
                GameObject highlight = objectPool.getHighlight();
                activeHighlights[i] = highlight;
                highlight.transform.position = bars[i].transform.position;
                highlight.SetActive(true);
            }
            elemsHighlighted = true;
        } else if (!state && elemsHighlighted) {
            // Hiding walks the whole array rather than the latest bars count; a deactivated
            // highlight is free again, since the pool hands out inactive objects.
            for (int i = 0; i < activeHighlights.Length; i++) {
                activeHighlights[i].SetActive(false);
            }
            elemsHighlighted = false;
        }
    }
}
