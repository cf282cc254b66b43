/*
 * Switches the game between its screens, keeping one screen object per State and a singleton
 * Instance that other scripts call. changeState stores the state and enables each screen object
 * only when it matches. For TABLEAU it activates one tableau through SelectTable; for any other
 * state it hides every tableau. Start enters MENU.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StateMachine : MonoBehaviour
{
    [SerializeField]
    private GameObject Menu;

    [SerializeField]
    private GameObject Win;

    [SerializeField]
    private GameObject[] Tableaux;

    [SerializeField]
    private GameObject TableauSelect;

    [SerializeField]
    private GameObject MeetTheDevs;

    public enum State
    {
        MENU,
        WIN,
        TABLEAU,
        TABLEAUSELECT,
        MEETTHEDEVS
    }

    [SerializeField]
    private State state;

    public int CurrentIndex;

    [SerializeField]
    private GameObject Cat;

    public static StateMachine Instance;

    /// <summary>
    /// A second instance logs an error but still replaces Instance, so the last one to wake wins.
    /// </summary>
    private void Awake()
    {
        if (Instance != null)
        {
            Debug.LogError("Double singleton");
        }
        Instance = this;
    }

    void Start()
    {
        changeState(State.MENU);
    }

    public void changeState(State newState)
    {
        state = newState;

        // Cat is shown only on the menu screen.
        if (state == State.MENU)
        {
            Cat.SetActive(true);
        }
        else
        {
            Cat.SetActive(false);
        }

        Menu.SetActive(state == State.MENU);
        TableauSelect.SetActive(state == State.TABLEAUSELECT);
        Win.SetActive(state == State.WIN);
        MeetTheDevs.SetActive(state == State.MEETTHEDEVS);
        // Entering TABLEAU through this overload always opens the first tableau, index 0.
        if (state == State.TABLEAU)
        {
            this.SelectTable(0);
        }
        else
        {
            foreach (GameObject obj in Tableaux)
            {
                obj.SetActive(false);
            }
        }
        
    }
    /// <summary>
    /// Does the same switch but opens the tableau at Index, and leaves Cat and MeetTheDevs as they
    /// were.
    /// </summary>
    public void changeState(State newState, int Index)
    {
        state = newState;

        Menu.SetActive(state == State.MENU);
        TableauSelect.SetActive(state == State.TABLEAUSELECT);
        Win.SetActive(state == State.WIN);
        if (state == State.TABLEAU)
        {
            this.SelectTable(Index);
        }
        else
        {
            foreach (GameObject obj in Tableaux)
            {
                obj.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Stores index in CurrentIndex and enables only Tableaux[index]. An index outside the array
    /// turns every tableau off but is still stored.
    /// </summary>
    private void SelectTable(int index)
    {
        CurrentIndex = index;
        for (int i = 0; i<Tableaux.Length; i++)
        {
            if (i != index)
            {
                Tableaux[i].SetActive(false);
            }
            else
            {
                Tableaux[i].SetActive(true);
            }
        }
    }
}
