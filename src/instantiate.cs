[global::System.Serializable]
public partial class instantiate : global::UnityEngine.MonoBehaviour {
public global::UnityEngine.GameObject SpawnedParticle;
public instantiate() {
}
public virtual void Start() {
}
public virtual void Update() {
// GetButtonDown is true only on the press frame, so holding the button spawns one particle.
if (global::UnityEngine.Input.GetButtonDown("Fire1")) {
global::UnityEngine.Vector3 mousePos = global::UnityEngine.Input.mousePosition;
// ScreenToWorldPoint reads z as distance from the camera; with Input.mousePosition's zero z, every
// click would map to the camera position.
mousePos.z = 12.48309F;
global::UnityEngine.Vector3 worldPos = global::UnityEngine.Camera.main.ScreenToWorldPoint(mousePos);
global::UnityEngine.Object.Instantiate(SpawnedParticle, worldPos, global::UnityEngine.Quaternion.identity);
}
}
}
