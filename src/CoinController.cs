using UnityEngine;

/// <summary>
/// Holds a per-coin value; nothing runs per frame here.
/// </summary>
public class CoinController : MonoBehaviour {
	public int CoinValue;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
