/*
 * Drives the on-screen controls of a battle replay: remaining time, damage percentage, stars,
 * playback speed and the attacking hero's badge. Init fetches the replay scene and wires the home
 * and speed buttons. Active resets playback to 1x and sets up the hero badge. OnUpdate refreshes
 * the timer and the damage display. Once OnEnd is called, the speed button restarts the replay
 * instead of changing speed, and its label says so.
 */
using Message;
using System;
using UnityEngine;

[AddComponentMenu("UI/Views/ReplayViewInterface")]
internal class ReplayViewInterface : ViewBase
{
    public UILabel ReplayEndsTimer;
    public UILabel overallDamage;
    public UISlider damageProgress;
    public UISprite[] damageStars;
    public ItemButton btnReturnHome;
    public ItemButton btnX;
    public UILabel xType;
    public UISprite HeroIcon;
    public UILabel HeroLv;
    public ItemButton btnHeroInfo;
    // 当前选择的倍速度类型
    private int _curXSpeed;
    private SceneReplay _sceneReplay;

    public override bool IsShowBackground()
    {
        return false;
    }

    protected override bool NeedAnchorUpdate()
    {
        return true;
    }

    public override void Active(bool bSwitchView = true)
    {
        base.Active(bSwitchView);
        _sceneReplay.Replay.SetSpeed(1);

        if (Level.Instance.AttackRole.Troops.GetHeroInfo() != null)
        {
            HeroInfo heroInfo = Level.Instance.AttackRole.Troops.GetHeroInfo();
            // The sprite name is the hero enum's name followed by Icon.
            HeroIcon.spriteName = (AutoGenerate.Type.HeroName)heroInfo.HeroName + "Icon";
            HeroLv.text = Localization.instance.Get("HERO_LEVEL") + heroInfo.Level;
            btnHeroInfo.SetBtnCallback(0, OnSelHero);
        }
        else
        {
            // With no hero, the icon's parent is hidden and the info button gets no handler.
            HeroIcon.transform.parent.gameObject.SetActive(false);
            btnHeroInfo.SetBtnCallback(0, null);
        }
    }

    private void Play()
    {
        _sceneReplay.Replay.Play();
    }

    protected override void Init()
    {
        base.Init();
        // Null when the current scene is not a SceneReplay. OnUpdate tests for that before reading
        // the timer.
        _sceneReplay = Level.Instance.gameScene as SceneReplay;
        btnReturnHome.SetBtnCallback(0, OnReturnHome);
        btnX.SetBtnCallback(0, OnSpeed);
    }

    private void OnSelHero(int idx)
    {
        ViewHeroInfo _view_heroIfo= UIManager.Instance.GetViewByType(typeof(ViewHeroInfo)) as ViewHeroInfo;
        HeroInfo info = Level.Instance.AttackRole.Troops.GetHeroInfo();
        EquipmentInfo equip = Level.Instance.AttackRole.Troops.GetEquipmentInfo();
        _view_heroIfo.OpenView(info, equip);
    }

    private void OnSpeed(int idx)
    {
        // Wraps after 2. For example, pressing at 4x gives 3, which resets to 0, so playback
        // returns to 1x.
        ++_curXSpeed;
        if (_curXSpeed > 2)
            _curXSpeed = 0;

        if (_curXSpeed == 0)
        {
            _sceneReplay.Replay.SetSpeed(1);
            xType.text = "1X";
        }
        else if (_curXSpeed == 1)
        {
            _sceneReplay.Replay.SetSpeed(2);
            xType.text = "2X";
        }
        else
        {
            _sceneReplay.Replay.SetSpeed(4);
            xType.text = "4X";
        }
    }

    public void OnEnd()
    {
        xType.text = Localization.instance.Get("REPLAY_PLAYAGAIN");
        btnX.SetBtnCallback(0, OnPlayAgain);
    }

    private void OnPlayAgain(int idx)
    {
        Level.OnReplay();
    }

    private void OnReturnHome(int idx)
    {
        Level.OnBackHome(false);
    }

    protected override void OnUpdate()
    {
        if (_sceneReplay != null && _sceneReplay.Replay != null)
        {
            ReplayEndsTimer.text = TimerManager.SecondFormatToString((long)_sceneReplay.Replay.LeftTime, 2, false);
        }

        float damagePct = Level.Instance.DefendRole.BuildingTotalDamagePercent();
        // Floors the percentage, so 0.567 shows as 56%.
        overallDamage.text = Mathf.FloorToInt(damagePct * 100) + "%";
        damageProgress.sliderValue = damagePct;

        // One star for at least 50% damage and one for a destroyed main building, while 100%
        // forces three. For example, 60% with the main building still standing gives one star.
        int stars = 0;
        if (damagePct >= 0.5f)
        {
            stars += 1;
        }
        if (Level.Instance.DefendRole.BuildingMain != null
            && Level.Instance.DefendRole.BuildingMain.IsDestroyed())
        {
            stars += 1;
        }
        if (damagePct >= 1f)
        {
            stars = 3;
        }

        // Lights the first stars entries and darkens the rest. damageStars needs at least three
        // entries because stars can reach 3.
        for (int i = 0; i < stars; ++i)
        {
            damageStars[i].spriteName = "Star2";
        }
        for (int i = stars; i < damageStars.Length; ++i)
        {
            damageStars[i].spriteName = "Star2Black";
        }
    }
}
