using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One button of the level screen; LevelManager fills in the level's number and settings and
/// passes them back to LoadLevel when it is tapped.
/// </summary>
public class LevelButton : MonoBehaviour
{
    public Text LevelText;
    public int unlocked;

    public int _Dolar;
    public int _Gold;
    public int _newDollar;
    public bool _isOverTakeLevel;
    public bool _isKmLevel;
    public bool _isComboMax;
    public float _time;
    public int _beforeSecond;

    public int _totalOvertakes;
    public int _totalKm;
    public int _totalmaxCombo;

    public float _redPointSpeed;
    public float _kmCountSpeed;
    public GameObject[] _checkpoints;
    public float _checkPointTime;
    public bool _isTwoWay;
}
