/*
 * Counts the cats found in one painting: each OnBoutonClick plays the cat's PlaySound and adds
 * one, and reaching exactly nbChats switches the game to WIN.
 */
using UnityEngine;

public class StateTableau : MonoBehaviour
{
    [SerializeField]
    private int nbChats;

    private int chatsTrouves = 0;

    public void OnBoutonClick(GameObject cat)
    {
        PlaySound click = cat.GetComponent<PlaySound>();
        click.OnClickPlaySound();

        chatsTrouves++;
        if (chatsTrouves == nbChats)
        {
            StateMachine.Instance.changeState(StateMachine.State.WIN);
        }
    }
}
