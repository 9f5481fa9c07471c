/*
 * Scrolls a background material's texture offset to follow camera motion. InstantiateGFX replaces
 * the background with a fresh instance of the "BACKGROUND" media and takes its child renderer's
 * material. When cycling is on and both a camera and a material exist, Update turns the camera's
 * per-second movement or yaw change into an offset along the chosen axes and eases toward it.
 * Start records the camera's first pose so the first delta is small.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour {
	GameObject bckgGO;
	
	public bool cycleMaterial;
	public enum CYCLEDIR {
		X,
		Y,
		XY
	}
	public CYCLEDIR cycleDirection;
	public Camera movingCamera;
	public bool angularCameraMvtY;
	Material bckgMaterialToCycle;
	public Vector2 bckgCycleSpeed;
	public Vector2 bckgCycleAngularSpeed;

	Vector3 previousCameraPos;
	float previousAngleY;
	
	public void InstantiateGFX() {
		Destroy(bckgGO);
		bckgGO = Instantiate(MediaManager.manager.GetMedia("BACKGROUND")) as GameObject;
		
		if(bckgGO.GetComponentInChildren<MeshRenderer>()) {
			// Renderer.material returns this renderer's own material instance, so scrolling does
			// not touch the shared asset.
			bckgMaterialToCycle = bckgGO.GetComponentInChildren<MeshRenderer>().material;	
		}
	}
	
	void Start () {
		if(movingCamera) {
			previousCameraPos = movingCamera.transform.position;
			previousAngleY = movingCamera.transform.eulerAngles.y;
		}
	}
		
	void Update () {
		if(cycleMaterial) {
			if(movingCamera) {
				if(bckgMaterialToCycle) {
                    Vector3 deltaCameraPos = Vector3.zero; float deltaAngleY = 0;
                    if(angularCameraMvtY) {
						// DeltaAngle wraps across 0/360, so 350 to 10 gives 20 degrees, which is
						// then divided by deltaTime to get degrees per second.
						deltaAngleY = Mathf.DeltaAngle(previousAngleY, movingCamera.transform.eulerAngles.y)/Time.deltaTime;
					}
					else {
						deltaCameraPos = (movingCamera.transform.position - previousCameraPos)/Time.deltaTime;
					}
					// Both previous values are refreshed in either mode, so switching modes causes
					// no jump.
					previousCameraPos = movingCamera.transform.position;
					previousAngleY = movingCamera.transform.eulerAngles.y;
					
					Vector2 offset = bckgMaterialToCycle.mainTextureOffset;
					switch(cycleDirection) {
						case CYCLEDIR.X : 
							if(angularCameraMvtY) {
								offset.x += deltaAngleY*bckgCycleAngularSpeed.x;	
							}
							else {
								offset.x += deltaCameraPos.x*bckgCycleSpeed.x;
							}
							break;
						case CYCLEDIR.Y : 
							if(angularCameraMvtY) {
								offset.y += deltaAngleY*bckgCycleAngularSpeed.y;	
							}
							else {
								offset.y += deltaCameraPos.y*bckgCycleSpeed.y;
							}
							break;
						case CYCLEDIR.XY : 
							if(angularCameraMvtY) {
								offset.x += deltaAngleY*bckgCycleAngularSpeed.x;
								offset.y += deltaAngleY*bckgCycleAngularSpeed.y;
							}
							else {
								offset.x += deltaCameraPos.x*bckgCycleSpeed.x;
								offset.y += deltaCameraPos.y*bckgCycleSpeed.y;
							}
							break;
					}
					
					// The target is the current offset plus a velocity term, so lerping by
					// deltaTime*4 moves the offset by about 4*speed*displacement per frame.
					bckgMaterialToCycle.mainTextureOffset = Vector2.Lerp(bckgMaterialToCycle.mainTextureOffset, offset, Time.deltaTime*4);
				}
			}			
		}
	}
}
