/*
 * Builds or loads the single stored challenge board. Awake reads a GameWindowData from the file
 * named by StaticConstVariable.challengeDateTime. Only when that read yields null does Save call
 * Init, which picks Middle or Difficult at random and fills a 9x9 solution row by row. Init then
 * shuffles rows and columns inside their bands of three and turns each cell into a GridItem with a
 * random fill flag. The items and the difficulty name are written back to the same file, so later
 * runs that find the file reuse the stored board.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using System;

public class ChallengeDataManager : SingletonMono<ChallengeDataManager>
{
    private int random;
    private string fileName;
    public GameWindowData gameWindowData;

    private Difficulty difficulty;
    
    private const int xyInt_Max = 9;
    private int[,] sdkIntList;

    public override void Awake() {
        base.Awake();
        // The file name must be set before Save, which both reads and writes under it.
        fileName = StaticConstVariable.challengeDateTime;
        Save();
    }

    private void Init() {
        // Integer Random.Range excludes its upper bound, so this yields only 1 or 2 and one of the
        // two branches always runs.
        random = UnityEngine.Random.Range(1, 3);
        if (random == 1) { //中等
            // level is set before generation because upset reads it to decide how many cells are
            // left blank.
            level = 3;
            GenerateLevelByID(Difficulty.Middle);
        } else if(random ==2) { //困难
            level = 4;
            GenerateLevelByID(Difficulty.Difficult);
        }
     }

    public void Save() {
        gameWindowData = ModuleManager.Instance.iOManager.ReadToObjectFromFile<GameWindowData>(fileName);
        // Generation runs only when nothing was read; a loaded save is kept as it is and gridItems
        // stays empty.
        if (gameWindowData==null) {
            Init();

            gameWindowData = new GameWindowData();
            // Init has filled gridItems and difficulty by now; the saved object refers to the same
            // list instance.
            gameWindowData.gridItems = this.gridItems;
            gameWindowData.difficulty = this.difficulty.ToString();

            ModuleManager.Instance.iOManager.WriteToJsonAndSave<GameWindowData>(gameWindowData, fileName);
        }

    }

    private int count = 10;
    private int levelIndex = 1;

    private int level = 1;

    private List<GridItem> gridItems = new List<GridItem>();

    public void GenerateLevelByID(Difficulty difficulty) {
        this.difficulty = difficulty;
        // A new array starts at all zeros, and the check methods treat 0 as empty because
        // candidates are only 1 to 9.
        sdkIntList = new int[9, 9];
        // num is a rotating candidate from 1 to 9. Example: row 0 becomes 1 to 9, then num wraps
        // to 1; row 1 rejects 1, 2 and 3 through the column or top-left box check, so it reads 4
        // to 9, 1, 2, 3.
        int num = 1;
        for (int i = 0; i < 9; i++) {
            for (int j = 0; j < 9; j++) {
                int x = i / 3;
                int y = j / 3;
                for (int k = 0; k < xyInt_Max; k++) {
                    // A cell takes the first candidate from num onward that is absent from its
                    // row, column and box; if all nine fail, the cell keeps 0.
                    if (checkRow(num, i) && checkCol(num, j) && checkNineCells(num, x, y)) {
                        sdkIntList[i, j] = num;
                        break;
                    }
                    // num % 9 + 1 steps 1 to 2 and so on up to 9, which wraps back to 1.
                    num = num % xyInt_Max + 1;
                }
            }
            // Advancing num once per row shifts where the next row begins its search.
            num = num % xyInt_Max + 1;
        }
        upset();
    }

    /// <summary>
    /// 同一行不可重复数字
    /// </summary>
    private bool checkRow(int n, int row) {
        bool ret = true;
        for (int i = 0; i < 9; i++) {
            if (sdkIntList[row, i] == n) {
                ret = false;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// 同一列不可重复数字
    /// </summary>
    private bool checkCol(int n, int col) {
        bool ret = true;
        for (int i = 0; i < 9; i++) {
            if (sdkIntList[i, col] == n) {
                ret = false;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// 同一个九宫格不可重复数字
    /// </summary>
    private bool checkNineCells(int n, int x, int y) {
        bool ret = true;
        // x and y are box indices 0 to 2, so multiplying by 3 gives the box's first row and
        // column; box (1, 2) covers rows 3 to 5 and columns 6 to 8.
        int x1 = x * 3;
        int y1 = y * 3;
        for(int i=x1;i<x1+3;i++) {
            for (int j=y1;j<y1+3;j++) {
                if(sdkIntList[i, j] == n) {
                    ret = false;
                    break;
                }
            }
            if (!ret) break;
        }
        return ret;
    }

    private void upset() {
        int min, max;
        int row = 9;
        //行交换
        for (int i = 0; i < row; i++) {
            int n = i / 3;
            // n is the band 0 to 2 that holds row i, so min is that band's first row; i = 5 gives
            // n = 1 and min = 3.
            min = n % 3 * 3;
            max = min + 2;
            // Because max is exclusive, p is min or min + 1. Swapping only inside one band keeps
            // every row, column and box free of repeats.
            int p = UnityEngine.Random.Range(min, max);
            Debug.Log("n  " + n);
            Debug.Log("xxx  " + max);
            Debug.Log("p  " + p);
            for (int k = 0; k < row; k++) {
                int temp = sdkIntList[i, k];
                sdkIntList[i, k] = sdkIntList[p, k];
                sdkIntList[p, k] = temp;
            }
        }
        //列交换
        for (int k = 0; k < row; k++) {
            int n = k / 3;
            min = n % 3 * 3;
            max = min + 2;
            // The same band-limited swap is applied to columns.
            int p = UnityEngine.Random.Range(min, max);
            for (int row2 = 0; row2 < row; row2++) {
                int temp = sdkIntList[row2, k];
                sdkIntList[row2, k] = sdkIntList[row2, p];
                sdkIntList[row2, p] = temp;
            }
        }


        int irand = 12;
        // rand spans 0 to 11 and a cell is marked unfilled when rand < blankThreshold: 4 chances
        // in 12 at level 3 and 5 in 12 at level 4.
        int blankThreshold = level + 1;

        for (int i = 0; i < 9; i++) {
            for (int j = 0; j < 9; j++) {
                int rand = UnityEngine.Random.Range(0, irand);
                GridItem gridItem = new GridItem();
                // x takes the inner index j and reads the first array dimension, so items are
                // added y by y, each with x from 0 to 8.
                gridItem.x = j;
                gridItem.y = i;
                gridItem.value = sdkIntList[j, i];
                if (rand >= blankThreshold) {
                    gridItem.isFill = true;
                } else {
                    gridItem.isFill = false;
                }
                

                // Items are appended to the field list, which is not cleared here.
                gridItems.Add(gridItem);
            }
        }
    }
}
