/*
 * Runs a lever that cycles through two to four states, each tied to its own list of bars. Interact
 * checks the bars of the current and next state against map occupancy, then either drives the bar
 * and lever animations and advances the state, or only plays the player's push animation. Either
 * way, the interaction ends after one second. GetConfig records bar positions per state, and the
 * property setters and setStateImmediate let that state be restored.
 */
using CommonEngine;
using CommonEngine.ScriptableObjects;
using System.Collections.Generic;
using UnityEngine;

public class CircleLever : MapElement, IConfigurable, IHighlighter
{
    [SerializeField] private List<Bars> barsState0;
    [SerializeField] private List<Bars> barsState1;
    [SerializeField] private List<Bars> barsState2;
    [SerializeField] private List<Bars> barsState3;
    /// <summary>
    /// Number of states in use; states at or above this value are never reached by Interact.
    /// </summary>
    [SerializeField][Range(2, 4)] private int statesCount;
    private int state;
    private CircleLeverAnimator animator;
    private ElementHighlighting elementHighlighting;

    private void Awake()
    {
        animator = GetComponent<CircleLeverAnimator>();
        elementHighlighting = FindObjectOfType<ElementHighlighting>();
    }

    /// <summary>
    /// Collects the world position of every bar in each of the four lists, plus the lever's
    /// position and state count, into a CircleLeverConfig.
    /// </summary>
    public ElementConfig GetConfig()
    {
        List<Vector2> bars0Positions = new List<Vector2>();
        List<Vector2> bars1Positions = new List<Vector2>();
        List<Vector2> bars2Positions = new List<Vector2>();
        List<Vector2> bars3Positions = new List<Vector2>();
        foreach (var bar in barsState0)
        {
            bars0Positions.Add(bar.transform.position);
        }
        foreach (var bar in barsState1)
        {
            bars1Positions.Add(bar.transform.position);
        }
        foreach (var bar in barsState2)
        {
            bars2Positions.Add(bar.transform.position);
        }
        foreach (var bar in barsState3)
        {
            bars3Positions.Add(bar.transform.position);
        }
        return new CircleLeverConfig(transform.position, statesCount, bars0Positions, bars1Positions, bars2Positions, bars3Positions);
    }

    public override void Interact()
    {
        // When CanInteract fails, control passes straight back to the player.
        if (CanInteract())
        {
            // The switch is refused if any bar in either the current or the next state is Opened
            // while its map Field is occupied.
            bool canSwitchBars = true;
            List<Bars> currentBars = getBarsBasedOnState(state);
            // The next state wraps to 0 at statesCount; for example, with statesCount 3, state 2
            // leads to 0.
            List<Bars> nextBars = getBarsBasedOnState(state + 1 < statesCount ? state + 1 : 0);
            foreach (var bar in currentBars)
            {
                if (bar.Opened && LevelMap.Instance.GetElement<Field>(bar.MapPosition).IsOccupied())
                {
                    canSwitchBars = false;
                }
            }
            foreach (var bar in nextBars)
            {
                if (bar.Opened && LevelMap.Instance.GetElement<Field>(bar.MapPosition).IsOccupied())
                {
                    canSwitchBars = false;
                }
            }
            // The push direction is taken before branching, so the player animation plays whether
            // or not the bars switch.
            var direction = DirectionFromElement(LevelMap.Player);
            if (canSwitchBars)
            {
                foreach (var bar in currentBars)
                {
                    bar.changeState(false);
                }
                foreach (var bar in nextBars)
                {
                    bar.changeState(false);
                }
                animator.handleCircleLeverStateChange(statesCount);
                LevelMap.Player.Animator.HandleRockPushDirection(direction);
                state = state + 1 < statesCount ? state + 1 : 0;
            }
            else
            {
                LevelMap.Player.Animator.HandleRockPushDirection(direction);
            }
            // The interaction ends one second later in both branches.
            StartCoroutine(waitForInteractionEnd());
        }
        else
        {
            LevelMap.Player.OnInteractionEnd();
        }
    }

    /// <summary>
    /// Sets the state and lever visuals directly, with no occupancy checks or bar changes.
    /// </summary>
    public void setStateImmediate(int newState)
    {
        state = newState;
        animator.setStateImmediate(state, statesCount);
    }

    private System.Collections.IEnumerator waitForInteractionEnd()
    {
        yield return new WaitForSeconds(1f);
        OnInteractionEnd();
    }

    /// <summary>
    /// Highlights only the bars belonging to the current state.
    /// </summary>
    public void SetHighlight(bool highlighted)
    {
        elementHighlighting.setHighlights(highlighted, getBarsBasedOnState(state));
    }

    private List<Bars> getBarsBasedOnState(int s)
    {
        // Any value other than 0, 1 or 2 returns barsState3.
        switch (s)
        {
            case 0: return barsState0;
            case 1: return barsState1;
            case 2: return barsState2;
            default: return barsState3;
        }
    }

    public int State { get { return state; } set { state = value; } }
    public int StatesCount { set { statesCount = value; } }
    public List<Bars> Bars0 { get { return barsState0; } set { barsState0 = value; } }
    public List<Bars> Bars1 { get { return barsState1; } set { barsState1 = value; } }
    public List<Bars> Bars2 { get { return barsState2; } set { barsState2 = value; } }
    public List<Bars> Bars3 { get { return barsState3; } set { barsState3 = value; } }
}
