using UnityEngine;

/// <summary>
/// Sits on a farmland's trigger area, whose collider bounds are cut into Cells by Cells cells.
/// Percentage is the share of the cells that the player's vehicle has passed over inside the
/// field with a field task on; PercentageCrops the share it has passed over harvesting. A cell
/// counts once.
/// </summary>
public class ProgressTrack : MonoBehaviour
{
    public float Percentage;
    public float PercentageCrops;
    public int Cells = 10;
    bool[,] worked;
    bool[,] harvested;
    Bounds area;
    TriggerCheck trig;
    TriggerCheckHarvester harvesterTrigger;
    Gamemanager Gman;
    RCCCarCamera carCamera;

    void Start()
    {
        area = GetComponent<Collider>().bounds;
        worked = new bool[Cells, Cells];
        harvested = new bool[Cells, Cells];
        trig = GetComponent<TriggerCheck>();
        harvesterTrigger = GetComponent<TriggerCheckHarvester>();
        Gman = FindObjectOfType<Gamemanager>();
        carCamera = FindObjectOfType<RCCCarCamera>();
    }

    void Update()
    {
        // The camera follows the player's vehicle.
        Vector3 offset = carCamera.playerCar.position - area.min;
        int x = (int)(offset.x / area.size.x * Cells);
        int z = (int)(offset.z / area.size.z * Cells);
        if (x < 0 || z < 0 || x >= Cells || z >= Cells)
        {
            return;
        }
        if (trig.PerformFunction && (Gman.PloughAnimCounter == 1 || Gman.SeedCount == 1 || Gman.WaterCount == 1 || Gman.DropCount == 1))
        {
            Percentage += Count(worked, x, z);
        }
        if (harvesterTrigger.HarvesterInside && Gman.HarvestCount == 1)
        {
            PercentageCrops += Count(harvested, x, z);
        }
    }

    // Marks the cell and gives its share of the area, or 0 when it was counted before.
    float Count(bool[,] cells, int x, int z)
    {
        if (cells[x, z])
        {
            return 0;
        }
        cells[x, z] = true;
        return 100f / (Cells * Cells);
    }
}
