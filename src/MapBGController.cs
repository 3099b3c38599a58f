/*
 * At Start, fits the background to the cameraBound of the main camera's SmoothMapCameraController.
 * Each child particle system gets a box shape the size of the bounds and is restarted. Each direct
 * child is centered on the bounds. Children tagged BG under a child named EnvBG are centered too,
 * and scaled so their sprite spans 1.2 times the bounds' width and 2 times their height.
 */
using UnityEngine;

public class MapBGController : MonoBehaviour
{
	// Use this for initialization
	void Start () {
        SetWorldBoundaries(Camera.main.GetComponent<SmoothMapCameraController>().cameraBound);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// Multiplies the distance of every ParallaxController found on the object and its ancestors,
    /// and returns 1 when there are none.
    /// </summary>
    float GetParallax(GameObject go){
        float toReturn = 1; 
        ParallaxController[] parallaxControllers = go.GetComponentsInParent<ParallaxController>();
        foreach(ParallaxController pc in parallaxControllers){
            toReturn *= pc.distance;
        }
        ParallaxController goPC = go.GetComponent<ParallaxController>();
        if(goPC){
            toReturn *= goPC.distance;
        }
        return toReturn;
    }
    public void SetWorldBoundaries(Rect boundaries){
        ParticleSystem[] pss = GetComponentsInChildren<ParticleSystem>();      
        foreach(ParticleSystem ps in pss){

            GameObject go = ps.gameObject;
            float parallax = GetParallax(go);


            // The box depth is 1 through the default z of ToVector3.
            Vector3 size = boundaries.size.ToVector3(1);
            ParticleSystem.ShapeModule shape = ps.shape;
            shape.box = size;

            ParticleSystem.EmissionModule emission = ps.emission;

            ps.Stop();
            ps.Simulate(0); // PARTICULES INITIALES
            ps.Play();
        }

        // Each child keeps its own z, so layer depth order is preserved while x and y move to the
        // bounds center.
        foreach(Transform child in transform){
            child.transform.position = boundaries.center.ToVector3(child.transform.position.z);

            if(child.name=="EnvBG"){
                foreach(Transform childChild in child.gameObject.transform){
                    if(childChild.CompareTag("BG")){

                        GameObject go = childChild.gameObject;
                        go.transform.position = boundaries.center.ToVector3(go.transform.position.z);


                        float parallax = GetParallax(go);

                        Vector2 goSpriteSize = go.GetComponent<SpriteRenderer>().sprite.bounds.size;
                        // Worked example: a sprite 10 units wide with bounds 200 wide gives
                        // 1/(10/200)*1.2 = 24, so the sprite spans 240 units, which is 1.2 times
                        // the bounds width.
                        go.transform.localScale = new Vector2(
                            1/(goSpriteSize.x / boundaries.size.x) * 1.2f,1/(goSpriteSize.y / boundaries.size.y) * 2f
                        );
                    }
                }
            }
        }
    }
}
