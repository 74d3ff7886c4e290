/*
 * Holds the scene's drag controller, ground plane and field flags, plus static grid settings: 192
 * by 192 cells, build steps of 4.
 */
using UnityEngine;
using System.Collections.Generic;
using SolroVel;

public class SceneMap : MonoBehaviour {

    public ScreenDrag screenDrag;
    public GameObject ScenePlane;
    public List<FieldFlagInfo> flagDefines = new List<FieldFlagInfo>();

}
public class SceneMapConfig
{
    public static int row = 192;
    public static int col = 192;

    public static int cellSize = 1;
    public static int buildCellSize = 4;
}
