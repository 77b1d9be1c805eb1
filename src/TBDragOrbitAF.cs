using UnityEngine;

/// <summary>
/// The main camera's controller: CameraScrolling's follow, plus allowPanning, which the angle and
/// power sliders switch off while they move.
/// </summary>
public class TBDragOrbitAF : CameraScrolling {
	public bool allowPanning = true;
}
