/*
 * Tracks a stage's progress. Load copies the stage's targets and shows them as crosshairs, and
 * each placement raises placedCount and reports the hands left. Remove takes a target off the
 * list. OnGridItemPlacedEnd raises onStageOver once IsOver holds. SetGridSystem and SetPieceSystem
 * must be called before Load and IsOver, which use those systems.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageProgressSystem : MonoBehaviour
{
    public delegate void OnStageOver(bool succeeded);

    public delegate void OnPlacedCountChaged(int restPlacedCount);

    public OnStageOver onStageOver;
    public OnPlacedCountChaged onPlacedCountChaged;

    private static StageProgressSystem instance;

    private GridSystem gridSystem;
    private PieceSystem pieceSystem;

    private Stage stage;
    private int placedCount;
    private List<GridPos> targets;
    private bool ignoreTargetsToClear;

    public static StageProgressSystem GetInstance () {
		return instance;
	}

    void Awake() {
        instance = this;
    }

    public void Load(Stage stage, bool ignoreTargetsToClear = false) {
        this.placedCount = 0;
        this.stage = stage;
        this.ignoreTargetsToClear = ignoreTargetsToClear;
        
        // Targets are cloned, so Remove shrinks this copy and leaves the stage's own list intact.
        this.targets = new List<GridPos>();
        foreach (GridPos target in stage.targets) {
            targets.Add(target.Clone());
        }

        gridSystem.ShowCrosshairs(targets.ToArray(), stage.section.GetCrosshairColor());

        if (onPlacedCountChaged != null) {
            onPlacedCountChaged(stage.max - this.placedCount);
        }

        gridSystem.ShowFallFaces(this.stage.fallFaces);
        gridSystem.GoUpInitAllFallFaces();
    }

    /// <summary>
    /// Rebuilds targets from the given stage but keeps ignoreTargetsToClear and does not redraw
    /// fall faces. Example: with placedCount 3 and resetAllHands false, placedCount becomes 2, and
    /// a max of 5 reports 3 hands left.
    /// </summary>
    public void LoadHistory(Stage stage, bool resetAllHands) {
        if (resetAllHands) {
            // 直前の手動履歴は適用しない
            placedCount = 0;
        } else {
            // 直前の手動履歴を適用する
            placedCount--;
        }

        this.stage = stage;
        
        this.targets = new List<GridPos>();
        foreach (GridPos target in stage.targets) {
            targets.Add(target.Clone());
        }

        gridSystem.ShowCrosshairs(targets.ToArray(), stage.section.GetCrosshairColor());

        if (onPlacedCountChaged != null) {
            onPlacedCountChaged(stage.max - this.placedCount);
        }
    }

    public void Remove(GridPos gridPos) {
        bool removed = targets.Remove(gridPos);
        if (removed) {
            gridSystem.HideCrosshair(gridPos);
        }
    }

    public bool IsCleared() {
        if (ignoreTargetsToClear) {
            return false;
        } else {
            if (targets.Count == 0) {
                return true;
            } else {
                return false;
            }
        }
    }

    public void OnGridItemPlacedStart(GridPos pos) {
        placedCount++;

        if (onPlacedCountChaged != null) {
            onPlacedCountChaged(stage.max - placedCount);
        }
    }

    public void OnGridItemPlacedEnd() {
        if (IsOver()) {
            if (onStageOver != null) {
                // With ignoreTargetsToClear set, IsCleared is always false, so the stage ends only
                // by count or pieces and reports failure.
                onStageOver(IsCleared());
            }
        }
    }

    public bool IsOver() {
        // Example: a max of 5 and a placedCount of 5 ends the stage even with targets left; a
        // piece total of 0 ends it at any count.
        if (placedCount >= stage.max || pieceSystem.GetTotalCount() == 0) {
            return true;
        } else if (IsCleared()) {
            return true;
        }
        return false;
    }
    
    public int GetPlacedCount() {
        return placedCount;
    }

    public int GetMaxPlaceCount() {
        return stage.max;
    }

    /// <summary>
    /// Returns fresh clones, so callers can change them without touching the tracked targets.
    /// </summary>
    public List<GridPos> GetCloneTargets() {
        List<GridPos> spots = new List<GridPos>();
        foreach (GridPos target in targets) {
            spots.Add(target.Clone());
        }
        return spots;
    }

    public void SetGridSystem(GridSystem gridSystem) {
        this.gridSystem = gridSystem;
    }

    public void SetPieceSystem(PieceSystem pieceSystem) {
        this.pieceSystem = pieceSystem;
    }
}
