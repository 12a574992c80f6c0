// Stand-in for the Standard Assets' ImageEffectBase (written here from its callers, not its
// code): gives an image effect the material it draws through.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour {
	Material effectMaterial;

	protected Material material {
		get { return effectMaterial ?? (effectMaterial = new Material ()); }
	}
}
