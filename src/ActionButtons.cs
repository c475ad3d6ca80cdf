using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Joins the on-screen Attack and Roll buttons to the active player's PlayerCombat.
/// </summary>
public class ActionButtons : MonoBehaviour {

    public bool havePlayer;
    public Button attackButton, rollButton;

    public void UpdatePlayer()
    {
        PlayerCombat player = FindObjectOfType<PlayerCombat>();
        if (player != null)
        {
            attackButton.onClick.AddListener(player.Attack);
            rollButton.onClick.AddListener(player.Roll);
            havePlayer = true;
        }
    }
}
