/*
 * Sets the root's world rotation to identity every frame, keeping it unrotated while its parents
 * turn, and defaults the root to this object's transform.
 */
using UnityEngine;

public class RuneBillboard : MonoBehaviour {
    public Transform gameObjectRoot;

	// Update is called once per frame
	public void Update () {
        if (gameObjectRoot == null)
        {
            gameObjectRoot = this.gameObject.transform;
        }

        gameObjectRoot.rotation = Quaternion.Euler(0, 0, 0);
    }
}
