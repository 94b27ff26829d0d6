/*
 * Tracks a level's unfinished missions. Start collects MissonCon components from direct children
 * and grandchildren, and each completion removes one. An empty list tells the parent's SetStar
 * that the level is won.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionTo : MonoBehaviour {

    public List<MissonCon> _listMission = new List<MissonCon>();
    // Use this for initialization
    void Start () {
        // find missonCon and add to List

        for(int i=0;i<transform.childCount;i++)
        {
            // Direct children need a type other than Null or NotWin and a non-empty _other, and
            // each is added only once. Grandchildren skip both the _other check and the duplicate
            // check.
            if (transform.GetChild(i).GetComponent<MissonCon>() != null && transform.GetChild(i).GetComponent<MissonCon>()._type != MissonCon.MissionType.Null && transform.GetChild(i).GetComponent<MissonCon>()._type != MissonCon.MissionType.NotWin && transform.GetChild(i).GetComponent<MissonCon>()._other != string.Empty)
            {
                if (!_listMission.Contains(transform.GetChild(i).GetComponent<MissonCon>()))
                _listMission.Add(transform.GetChild(i).GetComponent<MissonCon>());
            }
            if (transform.GetChild(i).transform.childCount != 0)
            {
                for (int y = 0; y < transform.GetChild(i).transform.childCount; y++)
                {
                    if (transform.GetChild(i).transform.GetChild(y).GetComponent<MissonCon>() != null && transform.GetChild(i).transform.GetChild(y).GetComponent<MissonCon>()._type != MissonCon.MissionType.Null && transform.GetChild(i).transform.GetChild(y).GetComponent<MissonCon>()._type != MissonCon.MissionType.NotWin)
                    {
                        _listMission.Add(transform.GetChild(i).transform.GetChild(y).GetComponent<MissonCon>());
                    }
                }
            }
        }
    }

    public void NhiemVuHoanThanh(MissonCon mc)
    {
        // Removing an item that is not listed changes nothing, but the count is still checked, so
        // a call on an already empty list reports a win again.
        _listMission.Remove(mc);
        if (_listMission.Count == 0) {
            // Win game
            SetStar setStar = transform.parent.GetComponent<SetStar>();

            setStar._isWin();
        }
    }

    public void _comeBackHome(MissonCon mc)
    {
        // Re-adds a mission only if it is absent, then reverts the win state on SetStar and clears
        // its _c.
        if (!_listMission.Contains(mc)){
            _listMission.Add(mc);
            SetStar setStar = transform.parent.GetComponent<SetStar>();
            setStar._noWin();
            setStar._c = null;
        }
        
    }

    public void _cantWin(MissonCon mc)
    {
        // There is no duplicate check, so two calls add two entries and both must be removed
        // before a win.
        _listMission.Add(mc);
    }
}
