/*
 * Counts an up, down, up, down sequence of button presses and loads the Lift scene on the fourth
 * press; any press out of turn resets the counter to 0, e.g. two ups in a row.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Cheat : MonoBehaviour
{
    private int counter;

    public void BtnUp()
    {
        if (counter == 0)
            counter++;
        else if (counter == 2)
            counter++;
        else
            counter = 0;
    }

    public void BtnDown()
    {
        if (counter == 1)
            counter++;
        else if (counter == 3)
            SceneManager.LoadScene("Lift");
        else
            counter = 0;
    }
}
