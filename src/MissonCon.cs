using UnityEngine;

/// <summary>
/// One goal of a level, collected by the MissionTo above it. Touch: met by touching an object
/// tagged _other. InZone: met while an object tagged _other is inside its trigger, taken back when
/// it leaves. NotWin: touching _other blocks the win. Null: no goal.
/// </summary>
public class MissonCon : MonoBehaviour {

    public enum MissionType { Null, Touch, InZone, NotWin }

    public MissionType _type;
    // Unity serializes an unset string as empty, which MissionTo reads as "no goal".
    public string _other = "";

    MissionTo _mission;

    void Start()
    {
        _mission = GetComponentInParent<MissionTo>();
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        _touch(other.gameObject.tag);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (_type == MissionType.InZone)
            _touch(other.tag);
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (_type == MissionType.InZone && other.tag == _other)
            _mission._comeBackHome(this);
    }

    void _touch(string tag)
    {
        if (tag != _other)
            return;
        if (_type == MissionType.NotWin)
            _mission._cantWin(this);
        else if (_type != MissionType.Null)
            _mission.NhiemVuHoanThanh(this);
    }
}
