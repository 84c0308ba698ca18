/*
 * Holds five inspector-set rows of symbols. For a requested row from 1 to 5 it picks one symbol at
 * random, moves CircleRotation's marker to it and returns it. The chosen index and a copy of the
 * row are left in public fields for other code to read. Row 1 gets a larger marker scale than rows
 * 2 to 5.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;


public class Table : MonoBehaviour
{
    [SerializeField]
    private List<CheckEyeSymbol> _row1Symbols;
    [SerializeField]
    private List<CheckEyeSymbol> _row2Symbols;
    [SerializeField]
    private List<CheckEyeSymbol> _row3Symbols;
    [SerializeField]
    private List<CheckEyeSymbol> _row4Symbols;
    [SerializeField]
    private List<CheckEyeSymbol> _row5Symbols;

    /// <summary>
    /// Index into the last requested row; integer Random.Range excludes the upper bound, so a
    /// 6-symbol row gives 0 to 5.
    /// </summary>
    public int rndSymbol;
    /// <summary>
    /// Shallow copy of the last requested row: a new list holding the same CheckEyeSymbol
    /// references.
    /// </summary>
    public List<CheckEyeSymbol> rowTmp;

    public CheckEyeSymbol RowPointSet(int rowNumber)
    {
        // Stays null for any row number outside 1 to 5, and then rndSymbol and rowTmp keep their
        // earlier values.
        CheckEyeSymbol rndItem = null;

        switch (rowNumber)
        {
            case 1:

                rowTmp = new List<CheckEyeSymbol>(_row1Symbols.Count);
                for (int i = 0; i < _row1Symbols.Count; i++)
                {
                    rowTmp.Add(_row1Symbols[i]);
                }

                // An empty row leaves no valid index, so the lookup that follows throws.
                rndSymbol = Random.Range(0, _row1Symbols.Count);
                CircleRotation.instance.SetPos(_row1Symbols[rndSymbol].SymbolPosition);
                // Row 1 sets the marker scale to 0.5; rows 2 to 5 set 0.3.
                CircleRotation.instance.SetScale(new Vector2(0.5f, 0.5f));
                rndItem = _row1Symbols[rndSymbol];
                break;
            case 2:

                rowTmp = new List<CheckEyeSymbol>(_row2Symbols.Count);
                for (int i = 0; i < _row2Symbols.Count; i++)
                {
                    rowTmp.Add(_row2Symbols[i]);
                }

                rndSymbol = Random.Range(0, _row2Symbols.Count);
                CircleRotation.instance.SetPos(_row2Symbols[rndSymbol].SymbolPosition);
                CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                rndItem = _row2Symbols[rndSymbol];
                break;
            case 3:

                rowTmp = new List<CheckEyeSymbol>(_row3Symbols.Count);
                for (int i = 0; i < _row3Symbols.Count; i++)
                {
                    rowTmp.Add(_row3Symbols[i]);
                }

                rndSymbol = Random.Range(0, _row3Symbols.Count);
                CircleRotation.instance.SetPos(_row3Symbols[rndSymbol].SymbolPosition);
                CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                rndItem = _row3Symbols[rndSymbol];
                break;
            case 4:

                rowTmp = new List<CheckEyeSymbol>(_row4Symbols.Count);
                for (int i = 0; i < _row4Symbols.Count; i++)
                {
                    rowTmp.Add(_row4Symbols[i]);
                }

                rndSymbol = Random.Range(0, _row4Symbols.Count);
                CircleRotation.instance.SetPos(_row4Symbols[rndSymbol].SymbolPosition);
                CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                rndItem = _row4Symbols[rndSymbol];
                break;
            case 5:

                rowTmp = new List<CheckEyeSymbol>(_row5Symbols.Count);
                for (int i = 0; i < _row5Symbols.Count; i++)
                {
                    rowTmp.Add(_row5Symbols[i]);
                }

                rndSymbol = Random.Range(0, _row5Symbols.Count);
                CircleRotation.instance.SetPos(_row5Symbols[rndSymbol].SymbolPosition);
                CircleRotation.instance.SetScale(new Vector2(0.3f, 0.3f));
                rndItem = _row5Symbols[rndSymbol];
                break;
        }

        return rndItem;
    }
}
