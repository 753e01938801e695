/// <summary>
/// Declares two organelle types, with BICAPA as 0 and TRICAPA as 1.
/// </summary>
public enum eOrganelleType {
	BICAPA = 0,
	TRICAPA
}
