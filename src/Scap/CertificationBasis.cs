namespace IxbeRio.ScapBoeing.Scap;

/// <summary>
/// Certification basis of an aircraft database, written as the CERTIF (takeoff) and CERTIL
/// (landing) elements. The values are the database's own codes, given by whoever registers the
/// database; no code is named here.
/// </summary>
public enum CertificationBasis
{
}
