// Stand-in for the engine's standard-assets ImageEffectBase: the shader and the material made
// once from it, which an image effect renders through.
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
	Material m_material;

	protected Material material
	{
		get
		{
			if (m_material == null)
				m_material = new Material(shader);
			return m_material;
		}
	}
}
