using System.Collections.Generic;
using UnityEngine;

//En cas d'utilisation directe avec un bouton il suffit de set le bouton en trigger de la fonction PlaySoundClick. Ensuite si on veut le faire en code avec un game manager il faut faire ce genre de lancement "PlaySound click = ClickPrefab.GetComponent<PlaySound>();
public class PlaySound : MonoBehaviour
{
    [SerializeField]
    public bool isSpecial;
    [SerializeField]
    private AudioSource source;
    [SerializeField]
    protected List<AudioClip> clips;

    [SerializeField]
    public AudioClip Speciallip;
    
    [SerializeField]
    public Color SpecialColor;

    [Header("Pitch Settings")]
    [SerializeField]
    private float minPitch = 0.9f;

    [SerializeField]
    private float maxPitch = 1.2f;

    public void OnClickPlaySound()
    {
        if (isSpecial == true)
        {
            // Pitch stays on the source between calls, so it is reset here to play the special
            // clip unshifted.
            source.pitch = 1;

            source.PlayOneShot(Speciallip);
        }
        else
        {
            if (clips == null || clips.Count == 0)
            {
                Debug.LogWarning("Aucun AudioClip dans la liste !");
                return;
            }

            // Integer Random.Range excludes its upper bound, so the index is always valid. The
            // float range includes both ends, 0.9 to 1.2 by default.
            AudioClip clip = clips[Random.Range(0, clips.Count)];
            source.pitch = Random.Range(minPitch, maxPitch);
            source.PlayOneShot(clip);
        }
    }
}
