namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// Brakes type of an aircraft database, written as the BRAKES (takeoff) and BRAKEL (landing)
/// elements. The values are the database's own codes, given by whoever registers the database;
/// no code is named here.
/// </summary>
public enum BrakesType
{
}
