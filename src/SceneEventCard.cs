/*
 * Event-mode scene that adds only a quick Load (complete flag set, then a 0.1 second wait),
 * GameModeType.Event and an empty SaveRecord to SceneBase.
 */
using UnityEngine;
using System.Collections;
using SolroVel;
using MelnoRel.Replays;
using Message;

class SceneEventCard : SceneBase
{
    public SceneEventCard()
        : base()
    {
    }

    public override IEnumerator Load()
    {
        _bLoadComplete = true;
        yield return new WaitForSeconds(0.1f);
    }

    public override void Init()
    {
        base.Init();
    }

    public override SceneBase.GameModeType GameMode
    {
        get
        {
            return GameModeType.Event;
        }
    }

    bool _bGameOver;
    public override void Run(float dt)
    {
        base.Run(dt);
    }

    public override void SaveRecord(bool ignoreEventRunCheck = false)
    {
    }
}
