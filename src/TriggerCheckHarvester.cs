/// <summary>
/// The farmland's trigger area as the harvester reads it: HarvesterInside while a vehicle is in it.
/// </summary>
public class TriggerCheckHarvester : TriggerCheck
{
    public bool HarvesterInside
    {
        get { return PerformFunction; }
    }
}
