/// <summary>
/// A serializable record holding one player's name.
/// </summary>
[System.Serializable]
public class PlayerStructure {

	public string PlayerName;
}
