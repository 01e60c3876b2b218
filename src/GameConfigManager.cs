/*
 * Loads two spin-wheel reward tables, an outer and an inner ring, from named Config sources when
 * the object wakes, and turns each data row into a TurntableData while keeping a running weight
 * total per ring. Draws use a separate WeightData copy for each ring. RandomForWeight picks an
 * entry in proportion to its weight, then ReformData moves the weight of all earlier entries onto
 * the picked one, so the changes stack from draw to draw until ResetWeightData rebuilds the copies
 * from the loaded rows. The draw methods depend on GetData having filled the lists first.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// One reward slot read from a table row; Index is its position in its ring's list and stays at -1
/// until GetData assigns it.
/// </summary>
public class TurntableData
{
    public string Prop;
    public int Value;
    public int Weight;
    public int Index;
    public TipsLevel Tips;
    public enum TipsLevel
    {
        None,
        First,
        Second,
        Third,
    }
    public TurntableData()
    {
        Prop = string.Empty;
        Value = 0;
        Weight = 0;
        Index = -1;
        Tips = TipsLevel.None;
    }
}

public class WeightData
{
    public int Index;
    public int Weight;
    public WeightData()
    {
        Index = -1;
        Weight = 0;
    }
}

public class Yodo1GameData
{
    public int CurrentGameRound;
    public int AllGameRound;
    public int ResetCount;
    public int GameTime;
    public Boolean GameScoreStatistics_0_50;
    public Boolean GameScoreStatistics_51_100;
    public Boolean GameScoreStatistics_101_200;
    public Boolean GameScoreStatistics_201_300;
    public Boolean GameScoreStatistics_301_400;
    public Boolean GameScoreStatistics_401_500;
    public Boolean GameScoreStatistics_501_600;
    public Boolean GameScoreStatistics_601_700;
    public Boolean GameScoreStatistics_701_800;
    public Boolean GameScoreStatistics_801_900;
    public Boolean GameScoreStatistics_901_1000;
    public Boolean GameScoreStatistics_1001Plus;
    public Boolean CanRevive;
    public Boolean BannerAdIsOpen;
    public int StartGameCount;
    public Boolean IsBoughtRemoveAdIap;
    public int HighScore;
    public int PlayTurntableCount;
    public Boolean FirstFreeTurntable;
    public long LastFreeTurntableTime;
    public Boolean IsWaiting;
    public long LastPlayVideoAdvertTime;

    /// <summary>
    /// CanRevive and FirstFreeTurntable start true; every other counter, time and flag starts at
    /// zero or false.
    /// </summary>
    public Yodo1GameData()
    {
        CurrentGameRound = 0;
        AllGameRound = 0;
        ResetCount = 0;
        GameTime = 0;
        GameScoreStatistics_0_50 = false;
        GameScoreStatistics_51_100 = false;
        GameScoreStatistics_101_200 = false;
        GameScoreStatistics_201_300 = false;
        GameScoreStatistics_301_400 = false;
        GameScoreStatistics_401_500 = false;
        GameScoreStatistics_501_600 = false;
        GameScoreStatistics_601_700 = false;
        GameScoreStatistics_701_800 = false;
        GameScoreStatistics_801_900 = false;
        GameScoreStatistics_901_1000 = false;
        GameScoreStatistics_1001Plus = false;
        CanRevive = true;
        BannerAdIsOpen = false;
        StartGameCount = 0;
        IsBoughtRemoveAdIap = false;
        HighScore = 0;
        PlayTurntableCount = 0;
        FirstFreeTurntable = true;
        LastFreeTurntableTime = 0;
        IsWaiting = false;
        LastPlayVideoAdvertTime = 0;
    }
}

public class GameConfigManager : MonoBehaviour
{
    /// <summary>
    /// Column positions within each table row; ColumnMAX is the column count passed to every Config
    /// read below.
    /// </summary>
    private enum TurntableCsvHead
    {
        Prop = 0,
        Value = 1,
        Weight = 2,
        Tips = 3,
        ColumnMAX = 4,
    }

    public List<TurntableData> TurntableOuterData
    {
        get
        {
            return m_TurntableOuterData;
        }
    }

    public List<TurntableData> TurntableInnerData
    {
        get
        {
            return m_TurntableInnerData;
        }
    }

    public int WeightOuterSum
    {
        get { return m_weightOuterSum; }
    }

    public int WeightInnerSum
    {
        get { return m_weightInnerSum; }
    }

    public static GameConfigManager Instance;
    private const string m_sheetID = "YOUR_SHEET_ID";
    private const string m_outerConfigName = "OuterCircleConfig";
    private const string m_innerConfigName = "InnerCircleConfig";
    Config m_gameOuterConfig, m_gameInnerConfig;


    /// <summary>
    /// Sum of all outer row weights; it stays equal to the total of m_OuterWeightData because
    /// ReformData only moves weight between entries and never adds or drops any.
    /// </summary>
    private int m_weightOuterSum = 0;
    private List<TurntableData> m_TurntableOuterData = new List<TurntableData>();
    /// <summary>
    /// Mutable per-draw copy of the outer weights, kept in the same order as m_TurntableOuterData.
    /// </summary>
    private List<WeightData> m_OuterWeightData = new List<WeightData>();

    private int m_weightInnerSum = 0;
    private List<TurntableData> m_TurntableInnerData = new List<TurntableData>();
    private List<WeightData> m_InnerWeightData = new List<WeightData>();

    /// <summary>
    /// Both configs are created and loaded before GetData reads their rows; the update callback
    /// passed to them only logs.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(this);
        m_gameOuterConfig = new Config(m_sheetID, m_outerConfigName, GameConfigUpdateFinish);
        m_gameOuterConfig.Load(false);
        m_gameInnerConfig = new Config(m_sheetID, m_innerConfigName, GameConfigUpdateFinish);
        m_gameInnerConfig.Load(false);
        GetData();
    }

    public void GameConfigUpdateFinish()
    {
        Debug.Log("Update config from url finish");
    }

    private void GetData()
    {
        /* OuterCircleConfig **/
        //Strat with 1 that out Title of CSV Table
        for (int i = 1; i < m_gameOuterConfig.RowCount((int)TurntableCsvHead.ColumnMAX); ++i)
        {
            TurntableData _turntableData = new TurntableData();
            _turntableData.Prop = m_gameOuterConfig.GetString(i, (int)TurntableCsvHead.Prop, (int)TurntableCsvHead.ColumnMAX);
            _turntableData.Value = m_gameOuterConfig.GetInt(i, (int)TurntableCsvHead.Value, (int)TurntableCsvHead.ColumnMAX);
            _turntableData.Weight = m_gameOuterConfig.GetInt(i, (int)TurntableCsvHead.Weight, (int)TurntableCsvHead.ColumnMAX);
            // A Tips number outside 0 to 3 still casts, giving an unnamed TipsLevel value.
            _turntableData.Tips = (TurntableData.TipsLevel)m_gameOuterConfig.GetInt(i, (int)TurntableCsvHead.Tips, (int)TurntableCsvHead.ColumnMAX);
            // Index is the count before Add, so it equals the row's position in the list, which is
            // what RandomOuterData uses to index back into TurntableOuterData.
            _turntableData.Index = m_TurntableOuterData.Count;
            m_TurntableOuterData.Add(_turntableData);
            m_weightOuterSum += _turntableData.Weight;
        }

        /* InnerCircleConfig **/
        //Strat with 1 that out Title of CSV Table
        for (int i = 1; i < m_gameInnerConfig.RowCount((int)TurntableCsvHead.ColumnMAX); ++i)
        {
            TurntableData _turntableData = new TurntableData();
            _turntableData.Prop = m_gameInnerConfig.GetString(i, (int)TurntableCsvHead.Prop, (int)TurntableCsvHead.ColumnMAX);
            _turntableData.Value = m_gameInnerConfig.GetInt(i, (int)TurntableCsvHead.Value, (int)TurntableCsvHead.ColumnMAX);
            _turntableData.Weight = m_gameInnerConfig.GetInt(i, (int)TurntableCsvHead.Weight, (int)TurntableCsvHead.ColumnMAX);
            _turntableData.Tips = (TurntableData.TipsLevel)m_gameInnerConfig.GetInt(i, (int)TurntableCsvHead.Tips, (int)TurntableCsvHead.ColumnMAX);
            _turntableData.Index = m_TurntableInnerData.Count;
            m_TurntableInnerData.Add(_turntableData);
            m_weightInnerSum += _turntableData.Weight;
        }
        // Builds the first weight copies from the rows just read; without this step both weight
        // lists stay empty.
        ResetWeightData();
    }

    /// <summary>
    /// The returned WeightData is the list entry itself, so ReformData changes the weights used by
    /// the next draw.
    /// </summary>
    public TurntableData RandomOuterData()
    {
        WeightData _wd = RandomForWeight(WeightOuterSum, m_OuterWeightData);
        ReformData(_wd, m_OuterWeightData);
        return TurntableOuterData[_wd.Index];
    }

    public TurntableData RandomInnerdata()
    {
        WeightData _wd = RandomForWeight(WeightInnerSum, m_InnerWeightData);
        ReformData(_wd, m_InnerWeightData);
        return TurntableInnerData[_wd.Index];
    }

    public TurntableData GetBestOuterData()
    {
        return GetBestTurntableData(TurntableOuterData);
    }

    public TurntableData GetBestInnerData()
    {
        return GetBestTurntableData(TurntableInnerData);
    }

    /// <summary>
    /// Returns the first entry with the strictly highest Value, so later ties are ignored; an empty
    /// list, or one holding only negative Values, gives null.
    /// </summary>
    private TurntableData GetBestTurntableData(List<TurntableData> _turntableDataList)
    {
        TurntableData _TurntableData = null;
        int _bestValue = -1;
        for (int i = 0; i < _turntableDataList.Count; ++i)
        {
            if (_turntableDataList[i].Value > _bestValue)
            {
                _TurntableData = _turntableDataList[i];
                _bestValue = _turntableDataList[i].Value;
            }
        }
        return _TurntableData;
    }

    private WeightData RandomForWeight(int _weightSum, List<WeightData> _WeightData)
    {
        // Unity's integer Range excludes its maximum, so _random lies in 1.._weightSum.
        // Subtracting each weight walks along a number line: with weights 5, 3, 2 and _random 7,
        // the first check fails, 7-5 leaves 2, and 2<=3 picks the second entry. A zero-weight
        // entry is never picked because _random stays at least 1.
        int _random = UnityEngine.Random.Range(1, _weightSum + 1);
        for (int i = 0; i < _WeightData.Count; ++i)
        {
            if (_random <= _WeightData[i].Weight)
            {
                return _WeightData[i];
            }
            else
            {
                _random -= _WeightData[i].Weight;
            }
        }
        return null;
    }

    /// <summary>
    /// Zeroes every entry whose Index is below the picked one and adds that weight to the picked
    /// entry, stopping there, so later entries are untouched. With weights 5, 3, 2 and index 1
    /// picked, the list becomes 0, 8, 2: earlier slots cannot come up again and the picked one
    /// becomes likelier. This relies on the ascending Index order that ResetWeightData builds.
    /// </summary>
    private void ReformData(WeightData _currentData, List<WeightData> _WeightData)
    {
        int _transformData = 0;
        for (int i = 0; i < _WeightData.Count; ++i)
        {
            if (_currentData.Index > _WeightData[i].Index)
            {
                _transformData += _WeightData[i].Weight;
                _WeightData[i].Weight = 0;
            }
            else if (_currentData.Index == _WeightData[i].Index)
            {
                _WeightData[i].Weight += _transformData;
                break;
            }
        }
    }

    /// <summary>
    /// Replaces both weight lists with fresh WeightData objects copied from the loaded rows,
    /// undoing every ReformData change; entries returned by earlier draws belong to the discarded
    /// lists.
    /// </summary>
    public void ResetWeightData()
    {
        m_InnerWeightData = new List<WeightData>();
        for (int i = 0; i < TurntableInnerData.Count; ++i)
        {
            WeightData _wd = new WeightData
            {
                Index = TurntableInnerData[i].Index,
                Weight = TurntableInnerData[i].Weight
            };
            m_InnerWeightData.Add(_wd);
        }

        m_OuterWeightData = new List<WeightData>();
        for (int i = 0; i < TurntableOuterData.Count; ++i)
        {
            WeightData _wd = new WeightData
            {
                Index = TurntableOuterData[i].Index,
                Weight = TurntableOuterData[i].Weight
            };
            m_OuterWeightData.Add(_wd);
        }
    }

    void OnGUI()
    {
    }
}
