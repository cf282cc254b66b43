using UnityEngine;

// Un bouton Unity ne peut pas passer un enum : il appelle OnClick, qui change l'état pour lui
public class ChangeStateButton : MonoBehaviour
{
    [SerializeField]
    private StateMachine.State state;

    [SerializeField]
    private int index;

    public void OnClick()
    {
        if (state == StateMachine.State.TABLEAU)
        {
            StateMachine.Instance.changeState(state, index);
        }
        else
        {
            StateMachine.Instance.changeState(state);
        }
    }
}
