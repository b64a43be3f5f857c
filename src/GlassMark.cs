/*
 * Holds one mark's colour pixel array as a plain value struct.
 */
using UnityEngine;

public struct GlassMark {
  public Color[] markTexture;

  public GlassMark(Color[] p_markTexture)
  {
	  markTexture = p_markTexture;
  }
}
