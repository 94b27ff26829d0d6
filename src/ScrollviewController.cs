/*
 * Drives a paged scroll view of level grids. On its first Update it jumps to the page holding
 * Func._instance.LevelSelect. After a drag, OnDragEnd snaps to the nearest page or, on a long
 * swipe, to its neighbour; _nextGird and _preGird step one page from buttons. All of these choose
 * the current page the same way: the child of _tran whose x position is closest to _tranDefault.
 */
using UnityEngine;
public class ScrollviewController : MonoBehaviour {
    public Transform _tran,_tranDefault;
    public UIScrollView scrview;
    /// <summary>
    /// Sized once in Start from _tran.childCount, so the number of pages must not change
    /// afterwards.
    /// </summary>
    float[] _dis;
    void Start(){
        _dis = new float[_tran.childCount];
        scrview.onDragStarted += new UIScrollView.OnDragNotification(StartDrag);
        scrview.onDragFinished += new UIScrollView.OnDragNotification(OnDragEnd);
        scrview.GetComponent<UICenterOnChild>().onFinished += new SpringPanel.OnFinished(DoneSpring);
		_isLeave = false;
    }
	/// <summary>
	/// Set after the one-time positioning so later frames skip it.
	/// </summary>
	bool _isLeave;
    void Update()
    {
		if (_isLeave == false) {
			_isLeave = true;
			// Each stage holds six levels, so level n maps to stage (n-1)/6; for example, level 13
			// maps to stage 2. Values of 6 or less, including 0, give stage 0, and values above 66
			// leave NumStage unchanged.
			if(Func._instance.LevelSelect<=6){
				Func._instance.NumStage=0;
			}
			else if(Func._instance.LevelSelect>6 && Func._instance.LevelSelect<=12){
				Func._instance.NumStage=1;
			}
			else if(Func._instance.LevelSelect>12 && Func._instance.LevelSelect<=18){
				Func._instance.NumStage=2;
			}
			else if(Func._instance.LevelSelect>18 && Func._instance.LevelSelect<=24){
				Func._instance.NumStage=3;
			}
			else if(Func._instance.LevelSelect>24 && Func._instance.LevelSelect<=30){
				Func._instance.NumStage=4;
			}
			else if(Func._instance.LevelSelect>30 && Func._instance.LevelSelect<=36){
				Func._instance.NumStage=5;
			}
			else if(Func._instance.LevelSelect>36 && Func._instance.LevelSelect<=42){
				Func._instance.NumStage=6;
			}
			else if(Func._instance.LevelSelect>42 && Func._instance.LevelSelect<=48){
				Func._instance.NumStage=7;
			}
			else if(Func._instance.LevelSelect>48 && Func._instance.LevelSelect<=54){
				Func._instance.NumStage=8;
			}
			else if(Func._instance.LevelSelect>54 && Func._instance.LevelSelect<=60){
				Func._instance.NumStage=9;
			}
			else if(Func._instance.LevelSelect>60 && Func._instance.LevelSelect<=66){
				Func._instance.NumStage=10;
			}
			// Pages are 1196 units apart and page 0 sits at x = 292; for stage 2 that gives 292 −
			// 2392 = −2100. The spring target matches the position, and the clip offset is the
			// negated value, so the visible area stays in line with the moved panel.
			scrview.gameObject.transform.localPosition = new Vector2 (292 +Func._instance.NumStage*-1196, 0);
			scrview.gameObject.GetComponent<SpringPanel>().target = new Vector2 (292 +Func._instance.NumStage*-1196, 0);
			scrview.GetComponent<UIPanel>().clipOffset = new Vector2(-(292 +Func._instance.NumStage*-1196), 0);
		}
        
    }
    
    public void CenterGroup(Transform t)
    {
        scrview.GetComponent<UICenterOnChild>().CenterOn(t);
    }
    
    private void OnDragEnd()
    {
        for (int i = 0; i < _tran.childCount; i++) {
            _dis[i] = Mathf.Abs(_tranDefault.transform.position.x - _tran.GetChild(i).position.x);
        }
        // The nearest page has the smallest distance. If two distances tie, each tied page is
        // centered in turn.
        float _minDis = Mathf.Min(_dis);
        for (int i = 0; i < _tran.childCount; i++)
        {
            // A drag under 150 pixels re-centers the nearest page. A longer one moves a single
            // page: leftward (delta.x < 0) goes to the next child and rightward to the previous
            // one. At the first or last page, a swipe toward the edge centers nothing.
            Vector2 delta = Input.mousePosition - _startPos;
            if (delta.magnitude < 150)
            {
                if(_minDis == _dis[i])
                {
                    CenterGroup(_tran.GetChild(i));
                }
            }
            else {
                delta.Normalize ();
                if (_minDis == _dis [i]) {
                    if (i!=0 && i!=_tran.childCount-1) {
                        if (delta.x < 0)
                                CenterGroup(_tran.GetChild(i+1));
                        else if(delta.x > 0) 
                                CenterGroup(_tran.GetChild(i-1)); 
                    } 
                    if(i==0){
                        if(delta.x<0) 
                                CenterGroup(_tran.GetChild(i+1)); 
                    }
                    else if (i == _tran.childCount - 1){
                        if(delta.x>0)
                                CenterGroup(_tran.GetChild(i-1)); 
                    }            
                }
            }
        }
        
    }
    Vector3 _startPos;
    private void StartDrag()
    {
        // Records the pointer position that OnDragEnd compares against and turns off
        // UICenterOnChild while the drag runs; DoneSpring turns it off again after each snap.
        scrview.GetComponent<UICenterOnChild>().enabled = false;
        _startPos = Input.mousePosition;
    }
    void DoneSpring()
    {
        scrview.GetComponent<UICenterOnChild>().enabled = false;
    }
    /// <summary>
    /// Centers the page after the nearest one; on the last page nothing moves.
    /// </summary>
    public void _nextGird()
    {
        for (int i = 0; i < _tran.childCount; i++)
        {
            _dis[i] = Mathf.Abs(_tranDefault.transform.position.x - _tran.GetChild(i).position.x);
        }
        float _minDis = Mathf.Min(_dis);
        for (int i = 0; i < _tran.childCount; i++)
        {
            if (_minDis == _dis[i] && i+1<_tran.childCount )
            {
                CenterGroup(_tran.GetChild(i + 1));
            }
        }
        Func._instance._buttonSound();
    }
    /// <summary>
    /// Centers the page before the nearest one; on the first page nothing moves.
    /// </summary>
    public void _preGird()
    {
        for (int i = 0; i < _tran.childCount; i++)
        {
            _dis[i] = Mathf.Abs(_tranDefault.transform.position.x - _tran.GetChild(i).position.x);
        }
        float _minDis = Mathf.Min(_dis);
        for (int i = 0; i < _tran.childCount; i++)
        {
            if (_minDis == _dis[i] && i != 0)
            {
                CenterGroup(_tran.GetChild(i - 1));
            }
        }
        Func._instance._buttonSound();
    }
}
