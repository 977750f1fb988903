/// <summary>
/// The farmland's trigger area as the harvester reads it: harveyYes while a vehicle is inside.
/// </summary>
public class TriggerCheckHarvester : TriggerCheck
{
    public bool harveyYes
    {
        get { return PerformFunction; }
    }
}
