using UnityEngine;

public class BuildBasis : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	/// <summary>
	/// Sets one material on all child renderers, but only when there is more than one renderer.
	/// </summary>
	public void BasisMaterial(Material mat)
	{
		Renderer[] renders = gameObject.GetComponentsInChildren<Renderer>();
		if (renders.Length > 1) {
			for (int i = 0; i < renders.Length; i++) {
				renders [i].material = mat;
			}
		}
	}
}
