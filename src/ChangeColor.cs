using UnityEngine;

public class ChangeColor : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
	
		// renderer.materials returns per-renderer instances, which is why the name match includes
		// the "(Instance)" suffix.
		Material[] materials= renderer.materials;
		for(int i=0;i< materials.Length ;i++)
		{
			if(materials[i].name=="dumper_truck-main color (Instance)")
				materials[i].color = Color.green;
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
