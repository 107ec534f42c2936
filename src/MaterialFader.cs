/*
 * Sets the alpha of one named colour on every material of a renderer from a curve, sampled at the
 * time accumulated since updates began.
 */
using UnityEngine;

public class MaterialFader : MonoBehaviour
{
  public AnimationCurve AlphaCurve;
  public Renderer Renderer;
  public string ColorName = "_MainColor";
  private float time = 0;

	// Update is called once per frame
	void Update () {
	  // Time only grows, so after the curve's last key the alpha follows the curve's wrap mode.
	  time += Time.deltaTime;
    foreach (Material mat in Renderer.materials)
    {
      Color c = mat.GetColor(ColorName);
      c.a = AlphaCurve.Evaluate(time);
      mat.SetColor(ColorName, c);
    }
	}
}
