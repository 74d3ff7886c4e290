/*
 * Draws a range indicator. The root's x and y scale are ten times the far range, and an inner
 * child shows the near range. Show can pin the indicator to a unit and start a grow, overshoot and
 * settle animation that Update drives.
 */
using UnityEngine;

public class RangeViewer : MonoBehaviour
{
    public GameObject inside;
    bool _isShow = false;
    float _nearRange = 0;
    float _farRange = 1;
    float _deltaRange = 0;
    bool _isAnimated = false;
    float _animatNum = 100;
    const float _speed = 100.0f;
    Transform _foucsUnit;

    /// <summary>
    /// Sets scale to r * 10 on x and y, with z zero. Call this before SetNearRange, which divides
    /// by the far range.
    /// </summary>
    public void SetFarRange(float r)
    {
        gameObject.transform.localScale = new Vector3(r * 10, r * 10);
        _farRange = r;
    }

    public void SetNearRange(float r)
    {
        _nearRange = r;
        // The inner child is scaled relative to the root. Far 5 gives a root scale of 50 and near
        // 2 gives 0.4, so the inner ring spans 0.4 * 50 = 20, which is 2 * 10.
        inside.transform.localScale = new Vector3(_nearRange / _farRange, _nearRange / _farRange);
    }

    public void SetXZRange(float r)
    {
        _nearRange = _farRange = r;

        Vector3 scale = Vector3.one;
        if (inside != null && inside.transform.childCount > 0 && inside.transform.GetChild(0) != null)
        {
            scale = inside.transform.GetChild(0).localScale;
        }

        inside.transform.localScale = new Vector3(r, r, r);

        if (inside != null && inside.transform.childCount > 0 && inside.transform.GetChild(0) != null)
        {
            inside.transform.GetChild(0).localScale = scale;
        }
    }

    public void Show()
    {
        _isShow = true;
        gameObject.SetActiveRecursively(_isShow);
    }

    public Transform FoucsUnit { get { return _foucsUnit; } }

    public void Show(Transform foucsUnit, bool animated = false)
    {
        if (animated)
        {
            _isAnimated = true;
            // The animation starts ten units below the far range and rises at 100 units per
            // second.
            _deltaRange = _farRange - 10.0f;
            _animatNum = _speed;
            gameObject.transform.localScale = new Vector3(0, 0);
        }

        Show();
        if (foucsUnit != null)
        {
            _foucsUnit = foucsUnit;
            // Places the indicator 25 units along the camera's forward from the unit, then parents
            // it so it follows the unit.
            Vector3 pos = foucsUnit.position + Camera.mainCamera.transform.forward * 25.0f;
            transform.position = pos;
            transform.parent = foucsUnit;
        }
    }

    public void Hide()
    {
        if (_isAnimated)
        {
            _isAnimated = false;
            _animatNum = _speed;
            // Restores the settled scale so that hiding mid-animation does not leave a partial
            // size.
            gameObject.transform.localScale = new Vector3(_farRange * 10, _farRange * 10);
        }
        _foucsUnit = null;
        _isShow = false;
        gameObject.SetActiveRecursively(_isShow);
    }

    void Update()
    {
        if (_isAnimated)
        {
            _deltaRange += _animatNum * Time.deltaTime;
            gameObject.transform.localScale = new Vector3(_deltaRange * 10, _deltaRange * 10);
            // Past far + 3 the growth reverses. Once back at far or below while shrinking, the
            // scale snaps to the settled value. With far 5, the value runs from -5 up to 8, then
            // back down to 5.
            if (_deltaRange >= (_farRange + 3.0))
            {
                _animatNum = -_speed;
            }

            if ((_deltaRange <= _farRange) && _animatNum < 0)
            {
                _isAnimated = false;
                _animatNum = _speed;
                gameObject.transform.localScale = new Vector3(_farRange * 10, _farRange * 10);
            }
        }
    }
}
