/*
 * OnBtnClicked spawns Particles as a child here, rotated -180 degrees about X.
 */
using UnityEngine;

public class ParticlesBehavior : MonoBehaviour
{
    [SerializeField]
    private GameObject Particles;
    

    public void OnBtnClicked()
    {
        Quaternion rot = Quaternion.Euler(-180, 0, 0);
        Instantiate(Particles, transform.position, rot, transform);
    }
    
}
