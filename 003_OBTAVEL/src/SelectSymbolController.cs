/*
 * Runs the symbol-reading test on an eye chart. Instance spawns the named table prefab, has the
 * character point at the current row and opens the symbol panel. CheckButton moves rowNumber up
 * after a correct pick and down after a wrong one, with a floor of 1. After each move the
 * character speaks, points at the new row and reopens the panel. Passing row 5 raises
 * OnTableChecked.
 */
using OBTAVEL;
using System;
using UnityEngine;

public class SelectSymbolController : MonoBehaviour
{
    [SerializeField] public Transform _tableSpawnPoint;
    [SerializeField] GameObject[] _availableTablesPrefabs;
    [SerializeField] ButtonSymbol[] buttons;
    [SerializeField] EvdavioControllerCheckEyes _hippoController;
    [SerializeField] UITableSelect _symolsButtonsPanel;
    public static SelectSymbolController instance;

    public Action<int, string> OnSymbolTouched;
    Table _currentTable;
    public string soundName;

    //Сообщает когда закончена проверка
    public Action OnTableChecked;

    private void Awake()
    {
        instance = this;
        // Buttons are subscribed only here; subscribing again would run CheckButton twice per
        // click.
        InitSybolsButtons();
    }

    /// <summary>
    /// Runs from 1 up to 6, where 6 means the table is finished; it is never reset in this class.
    /// </summary>
    public int rowNumber = 1;

    public void SetButtons()
    {
        // The first pass resets and hides every button; the second shows only as many as rowTmp
        // has symbols. With 8 buttons and 5 symbols, buttons 5 to 7 stay hidden.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].ResetSymbol();
            buttons[i].SetSymbolActiveState(false);
        }

        for (int i = 0; i < buttons.Length; i++)
        {
            if (_currentTable.rowTmp.Count > i)
            {
                var button = buttons[i];
                button.SetSymbolName(_currentTable.rowTmp[i].SymbolPosition.name);
                button.SetImage(_currentTable.rowTmp[i].SymbolPosition.GetComponent<SpriteRenderer>().sprite);
                button.SetSymbolActiveState(true);
            }
        }
    }

    public void CheckButton(string buttonName)
    {
        // Hidden at once so no further taps arrive before the character finishes reacting.
        _symolsButtonsPanel.HideSymbolsPanel();

        // The match is by GameObject name against the symbol at rndSymbol in the current row.
        if (buttonName == _currentTable.rowTmp[_currentTable.rndSymbol].SymbolPosition.name)
        {
            // The sound of the correct symbol is spoken before the pointer moves to the next row.
            soundName = _currentTable.rowTmp[_currentTable.rndSymbol].SymbolPosition.GetComponent<SoundSymbol>().nameSound;

            rowNumber += 1;

            // For example, a correct answer on row 5 makes rowNumber 6, ending the test; the panel
            // is not reopened.
            if (rowNumber > 5)
            {
                _hippoController.SetIdle();

                if (OnTableChecked != null)
                    OnTableChecked.Invoke();
            }
            else
            {
                // The next row's target symbol is fetched now and captured by the speech callback.
                var symbol = _currentTable.RowPointSet(rowNumber);


                // The order is speak, then point, then show the panel, so each step waits for the
                // one before it.
                _hippoController.Speak(soundName, () => {

                    _hippoController.SetPointerTarget(symbol);
                    _hippoController.PointerToTheRow(rowNumber, () => {
                        _symolsButtonsPanel.ShowSymbolsPanel();
                    });
                });
            }
        }
        else if (rowNumber != 1)
        {
            rowNumber -= 1;

            var symbol = _currentTable.RowPointSet(rowNumber);
            // The integer Random.Range excludes 21, so this plays either "hp-19" or "hp-20".
            _hippoController.Speak("hp-" + UnityEngine.Random.Range(19,21), () => {
                _hippoController.SetPointerTarget(symbol);
                _hippoController.PointerToTheRow(rowNumber, () => {
                    _symolsButtonsPanel.ShowSymbolsPanel();
                });
            });
        }
        else
        {
            // A miss on row 1 has no lower row to fall to, so only the panel is reopened.
            _symolsButtonsPanel.ShowSymbolsPanel();
        }
    }

    void InitSybolsButtons()
    {
        for (int i = 0; i < buttons.Length; i++)
        {
            var button = buttons[i];
            button.InitButton();
            button.OnButtonClicked += CheckButton;
        }
    }

    /// <summary>
    /// Prefabs are matched by name; if none matches, no table is spawned and _currentTable keeps
    /// its previous value, which CheckButton and SetButtons depend on.
    /// </summary>
    public void Instance(string name)
    {
        for (int i = 0; i < _availableTablesPrefabs.Length; i++)
        {
            if (_availableTablesPrefabs[i].name == name)
            {
                var table = Instantiate(_availableTablesPrefabs[i], _tableSpawnPoint.transform.position, Quaternion.identity);
                _currentTable = table.GetComponent<Table>();

                var symbol = _currentTable.RowPointSet(rowNumber);

                _hippoController.SetPointerTarget(symbol);
                _hippoController.PointerToTheRow(rowNumber, () =>
                {
                    _symolsButtonsPanel.ShowSymbolsPanel();
                });

            }
        }
    }
}
