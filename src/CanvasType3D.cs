/// <summary>
/// Index into CanvasManager3D.objCanvases; the canvases are scene data.
/// </summary>
public enum CanvasType3D
{
}
