/*
 * Builds a quad of two triangles with a colour per vertex and tints it as a vertical gradient
 * between blendingColor and a given colour. Init must run before SetColor, because SetColor writes
 * to the mesh that Init creates.
 */
using System;
using UnityEngine;


    [System.Serializable()]
public class GradientQuad : MonoBehaviour {
    public float ratioStart;
    public float ratioEnd;
    public Color blendingColor;
    public Color tempColorStart;
    public Color tempColorEnd;
    private Mesh mesh;
    
    public virtual void Init() {
        this.mesh = new Mesh();
        // Vertices 0 and 1 form the top edge; 2 and 3 form the bottom edge.
        this.mesh.vertices = new Vector3[] {new Vector3(-1, 1, 0), new Vector3(1, 1, 0), new Vector3(-1, -1, 0), new Vector3(1, -1, 0)};
        this.mesh.colors = new Color[] {this.blendingColor, this.blendingColor, this.blendingColor, this.blendingColor};
        this.mesh.triangles = new int[] {0, 1, 2, 1, 3, 2};
        Material mat = new Material("Shader \"Vertex Color Only\"{Subshader{BindChannels{Bind \"vertex\", vertex Bind \"color\", color}Pass{}}}");
        ((MeshFilter)this.GetComponent(typeof(MeshFilter))).mesh = this.mesh;
        this.renderer.material = mat;
    }
    
    public virtual void SetColor(Color color) {
        // The top edge moves ratioStart of the way toward color and the bottom edge moves ratioEnd
        // of the way. For example, ratioStart 0 keeps the top at blendingColor.
        this.tempColorStart = Color.Lerp(this.blendingColor, color, this.ratioStart);
        this.tempColorEnd = Color.Lerp(this.blendingColor, color, this.ratioEnd);
        this.mesh.colors = new Color[] {this.tempColorStart, this.tempColorStart, this.tempColorEnd, this.tempColorEnd};
    }
}
