using UnityEngine;

public partial class ReagentsManager
{
	/// <summary>
	/// Shows the tray of the reagent to use next ("Tray" + its name) and hides the other trays
	/// left.
	/// </summary>
	private void TrayActive(string reagentName)
	{
		foreach (GameObject tray in trays)
		{
			tray.SetActive(tray.name == "Tray" + reagentName);
		}
	}
}
