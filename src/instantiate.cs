/*
 * Each frame Fire1 is pressed, spawns an unrotated copy of SpawnedParticle under the mouse cursor.
 */
using UnityEngine;

public class instantiate : MonoBehaviour {
public GameObject SpawnedParticle;
public virtual void Start() {
}
public virtual void Update() {
if (Input.GetButtonDown("Fire1")) {
Vector3 mousePos = Input.mousePosition;
// ScreenToWorldPoint reads z as the distance from the main camera, so the spawn lands at that
// depth.
mousePos.z = 12.48309F;
Vector3 worldPos = Camera.main.ScreenToWorldPoint(mousePos);
Object.Instantiate(SpawnedParticle, worldPos, Quaternion.identity);
}
}
}
