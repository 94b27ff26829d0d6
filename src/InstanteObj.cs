/*
 * Builds a level layout once, in Awake, by cloning each prefab field once per entry in its
 * matching list and placing each clone under this object. Each entry gives a local position, scale
 * and rotation, and the wall-color entries also give a sprite tint. Rotation is ignored for
 * _ballSet and _unDrawnSet entries. Lists are handled in a fixed order, so clones join this
 * object's children in that order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InstanteObj : MonoBehaviour {

    /// <summary>
    /// Each prefab is paired with the list of the same name plus Set, and must be assigned whenever
    /// that list has entries, since it is passed straight to Instantiate.
    /// </summary>
    public GameObject _ball, _unDrawn, _otherObj, _wall, _ballMagnetCong, _ballMagnetTru, _wallMagnetCong, _wallMagnetTru, _wallColor;
    public List<Objset> _ballSet;
    public List<Objset> _unDrawnSet;
    public List<Objset> _otherObjSet;
    public List<Objset> _wallSet;
    public List<Objset> _ballMagnetCongSet;
    public List<Objset> _ballMagnetTruSet;
    public List<Objset> _wallMagnetCongSet;
    public List<Objset> _wallMagnetTruSet;
    public List<Objs> _wallColorSet;

    void Awake()
    {
        // A null list is skipped and an empty one spawns nothing; the same guard repeats for every
        // list below.
        if (_ballSet != null)
        {
            foreach (Objset _objSet in _ballSet)
            {
                GameObject Obj = Instantiate(_ball);
                // SetParent keeps world position by default, so local position and scale are
                // written afterwards to place the entry's values in this object's space.
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localScale = _objSet._objScale;
            }
        }
        if (_unDrawnSet != null)
        {
            foreach (Objset _objSet in _unDrawnSet)
            {
                GameObject Obj = Instantiate(_unDrawn);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localScale = _objSet._objScale;
                Obj.transform.SetAsLastSibling();
            }
        }
        if (_otherObjSet != null)
        {
            foreach (Objset _objSet in _otherObjSet)
            {
                GameObject Obj = Instantiate(_otherObj);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localScale = _objSet._objScale;
                Obj.transform.localEulerAngles = _objSet._objRot;
            }
        }
        if (_wallSet != null)
        {
            foreach (Objset _objSet in _wallSet)
            {
                GameObject Obj = Instantiate(_wall);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                // Rotation and scale are separate transform properties, so writing them in either
                // order gives the same result.
                Obj.transform.localEulerAngles = _objSet._objRot;
                Obj.transform.localScale = _objSet._objScale;
            }
        }
        if (_ballMagnetCongSet != null)
        {
            foreach (Objset _objSet in _ballMagnetCongSet)
            {
                GameObject Obj = Instantiate(_ballMagnetCong);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localScale = _objSet._objScale;
                Obj.transform.localEulerAngles = _objSet._objRot;
            }
        }
        if (_ballMagnetTruSet != null)
        {
            foreach (Objset _objSet in _ballMagnetTruSet)
            {
                GameObject Obj = Instantiate(_ballMagnetTru);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localScale = _objSet._objScale;
                Obj.transform.localEulerAngles = _objSet._objRot;
            }
        }
        if (_wallMagnetCongSet != null)
        {
            foreach (Objset _objSet in _wallMagnetCongSet)
            {
                GameObject Obj = Instantiate(_wallMagnetCong);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localEulerAngles = _objSet._objRot;
                Obj.transform.localScale = _objSet._objScale;
            }
        }
        if (_wallMagnetTruSet != null)
        {
            foreach (Objset _objSet in _wallMagnetTruSet)
            {
                GameObject Obj = Instantiate(_wallMagnetTru);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localEulerAngles = _objSet._objRot;
                Obj.transform.localScale = _objSet._objScale;
            }
        }
        if (_wallColorSet != null)
        {
            foreach (Objs _objSet in _wallColorSet)
            {
                GameObject Obj = Instantiate(_wallColor);
                Obj.transform.SetParent(this.transform);
                Obj.transform.localPosition = _objSet._objPos;
                Obj.transform.localEulerAngles = _objSet._objRot;
                Obj.transform.localScale = _objSet._objScale;
                // The _wallColor prefab needs a SpriteRenderer on its root object, because
                // GetComponent looks only there and its result is used directly.
                Obj.GetComponent<SpriteRenderer>().color = _objSet.color;
            }
        }
    }

    /// <summary>
    /// Serializable so the lists can be edited in the Inspector; _objRot holds Euler angles in
    /// degrees, since it is written to localEulerAngles.
    /// </summary>
    [Serializable]
    public class Objset
    {
        public Vector3 _objPos;
        public Vector3 _objScale;
        public Vector3 _objRot;
    }
    /// <summary>
    /// Same layout as Objset plus a tint, used only by _wallColorSet.
    /// </summary>
    [Serializable]
    public class Objs
    {
        public Vector3 _objPos;
        public Vector3 _objScale;
        public Vector3 _objRot;
        public Color color;
    }
}
