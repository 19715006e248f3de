/// <summary>
/// A plain class, not derived from MonoBehaviour, whose Start only calls an empty StartSearch.
/// </summary>
public class JoypadManager {
	void Start () {
		StartSearch();
	}

	private void StartSearch() {
	
	}
}
