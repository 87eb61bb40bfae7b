/*
 * Plays a scripted landfill cutscene and a looping background dig for a landfill site.
 * PlayAnimation switches from the main camera to speciviewCamera and fills missionActionList with
 * five steps. NextMission then runs the steps one at a time, giving each step itself as the
 * callback, and calls endAnimation once the queue is empty. A separate loop in workActionList
 * starts when "ParkCube" enters the trigger, alternates the two NPC excavator sequences, and keeps
 * refilling while isWorking stays true. Skip sets inskip and skips every collected sequence, and
 * later cutscene steps start with that flag.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;

public class LandFillManage : MonoBehaviour
{
    public GameObject dumper;
    public GameObject exvactor;
    public GameObject landPlane;
    public GameObject speciviewCamera;
    public GameObject mainCamera;
    /// <summary>
    /// Passed as the skip flag to every cutscene step; it stays true after Skip until other code
    /// clears it.
    /// </summary>
    public bool inskip;
    /// <summary>
    /// Skip flag for the two NPC steps only; the cutscene steps use inskip instead.
    /// </summary>
    public bool autoSkip;
    /// <summary>
    /// 单次挖土填埋
    /// </summary>
    public JointItems.JointItemSequenceAction exvactorOneStepWorkSequence;
    /// <summary>
    /// 连续挖土填埋
    /// </summary>
    public JointItems.JointItemSequenceAction exvactorTwoStepWorkSequence;
    /// <summary>
    /// 停止挖机工作
    /// </summary>
    public JointItems.JointItemSequenceAction exvactorGiveStepWorkSequence;
    /// <summary>
    /// 垃圾场镜头
    /// </summary>
    public JointItems.JointItemSequenceAction dumpWorkSequence;
    /// <summary>
    /// 还原土地
    /// </summary>
    public JointItems.JointItemSequenceAction recovyPlaneSequence;
    /// <summary>
    /// NPC挖机工作1
    /// </summary>
    public JointItems.JointItemSequenceAction exvactorNpcOneSequence;
    /// <summary>
    /// NPC挖机工作2
    /// </summary>
    public JointItems.JointItemSequenceAction exvactorNpcTwoSequence;

    public Action endAnimation;

    /// <summary>
    /// FIFO of steps; each takes the callback it must invoke when done, which keeps the chain
    /// moving.
    /// </summary>
    private List<Action<Action>> missionActionList = new List<Action<Action>>();
    /// <summary>
    /// Queue for the NPC loop, refilled by WorkAnimationCycle while isWorking is true.
    /// </summary>
    private List<Action<Action>> workActionList = new List<Action<Action>>();
    /// <summary>
    /// Only assigned sequences are added, so Skip can call each one without a null check.
    /// </summary>
    private List<JointItems.JointItemSequenceAction> allSequence = new List<JointItems.JointItemSequenceAction>();
    #region
    // 摩擦力
    public float roadStrength = 0.9f;
    // 最后一个标记（用作自动控制）
    public int lastSkidmark = 1;
    // 最后一个速度最小标记
    public int lastSkidMarkMinSpeedIndex = -1;
    // 检测距离
    public float detectDistance = 20f;
    #endregion

    public RCCSkidmarks skidMarks;

    public Transform leftPoint;
    public Transform rightPoint;
    public LayerMask groundLayer;

    /// <summary>
    /// 是否在工作
    /// </summary>
    public bool isWorking = false;

    private bool isClose = false;

    /// <summary>
    /// Whether a work cycle is running; it ends after the step that finds isWorking cleared.
    /// </summary>
    private bool isCycling = false;

    // Use this for initialization
    void Start()
    {
        // Collected in a fixed order; unassigned inspector slots are left out.
        if (exvactorOneStepWorkSequence != null)
        {
            allSequence.Add(exvactorOneStepWorkSequence);
        }

        if (exvactorTwoStepWorkSequence != null)
        {
            allSequence.Add(exvactorTwoStepWorkSequence);
        }

        if (exvactorGiveStepWorkSequence!=null)
        {
            allSequence.Add(exvactorGiveStepWorkSequence);
        }

        if (dumpWorkSequence != null)
        {
            allSequence.Add(dumpWorkSequence);
        }

        if (recovyPlaneSequence != null)
        {
            allSequence.Add(recovyPlaneSequence);
        }

        if (exvactorNpcOneSequence != null)
        {
            allSequence.Add(exvactorNpcOneSequence);
        }

        if (exvactorNpcTwoSequence != null)
        {
            allSequence.Add(exvactorNpcTwoSequence);
        }
    }

    [ContextMenu("playanimation")]
    public void PlayAnimation()
    {
        // Camera.main is captured before it is disabled so that mission code can later reactivate
        // this same object through mainCamera.
        mainCamera = Camera.main.gameObject;
        mainCamera.SetActive(false);
        speciviewCamera.SetActive(true);
        // The queue has to be built before NextMission starts draining it.
        AddExvactorAnimation();
        NextMission();
    }

    [ContextMenu("Recovy")]
    public void Recovy()
    {
        if (recovyPlaneSequence != null)
        {
            recovyPlaneSequence.BeginSequenceAction();
        }
    }

    public void NextMission()
    {

        if (missionActionList.Count > 0)
        {
            // The head is removed before it is invoked, so the callback re-entering NextMission
            // sees only the remaining steps.
            Action<Action> step = missionActionList[0];
            missionActionList.RemoveAt(0);
            // A step whose sequence is unassigned never calls back, so the chain waits at that
            // step.
            step(NextMission);
        }
        else
        {
            // Runs after the last step; null-checked, so a cleared endAnimation ends the chain
            // silently.
            if (endAnimation != null)
            {
                endAnimation();
            }
        }
    }

    public void Skip()
    {
        // Set before skipping so that any step started after this call also begins skipped.
        inskip = true;
        CheckSkipSequence();
    }

    void CheckSkipSequence()
    {
        if (inskip)
        {
            for (int i = 0; i < allSequence.Count; i++)
            {
                allSequence[i].Skip();
            }
        }
    }

    public void AddExvactorAnimation()
    {
        // Clearing first stops a repeated PlayAnimation from appending to steps left from an
        // earlier run.
        missionActionList.Clear();
        // Order: dig once, stop, dig continuously, stop, dump camera; endAnimation follows the
        // dump.
        missionActionList.Add(ExvactorOneStepWorkAction);
        missionActionList.Add(ExvactorGiveStepWorkAction);

        missionActionList.Add(ExvactorTwoStepWorkAction);
        missionActionList.Add(ExvactorGiveStepWorkAction);

        missionActionList.Add(DumpWorkAction);
    }

    [ContextMenu("add skin")]
    public void AddSkin()
    {
        // -1 marks "no pending index"; e.g. index 4 sets lastSkidmark to 4 and resets the index,
        // so a second call does nothing.
        if (lastSkidMarkMinSpeedIndex != -1)
        {
            lastSkidmark = lastSkidMarkMinSpeedIndex;
            lastSkidMarkMinSpeedIndex = -1;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// 还原土地
    /// </summary>
    public void OnLevelWasLoaded()
    {
        // Unity calls this after a scene load; the land restore runs with no callback and no skip
        // flag.
        if (recovyPlaneSequence != null)
        {
            recovyPlaneSequence.BeginSequenceAction();
        }

    }
    /// <summary>
    /// 挖土入场1次
    /// </summary>
    /// <param name="backAction"></param>
    public void ExvactorOneStepWorkAction(Action backAction)
    {
        if (exvactorOneStepWorkSequence != null)
        {
            // The sequence calls backAction when it finishes; that callback is NextMission when
            // the step runs from the queue.
            exvactorOneStepWorkSequence.BeginSequenceAction(backAction, inskip);
        }
    }

    /// <summary>
    /// 连续挖土入场
    /// </summary>
    /// <param name="backAction"></param>
    public void ExvactorTwoStepWorkAction(Action backAction)
    {
        if (exvactorTwoStepWorkSequence != null)
        {
            exvactorTwoStepWorkSequence.BeginSequenceAction(backAction,inskip);
        }
    }

    /// <summary>
    /// 停止挖机工作
    /// </summary>
    /// <param name="backAction"></param>
    public void ExvactorGiveStepWorkAction(Action backAction)
    {
        if (exvactorGiveStepWorkSequence != null)
        {
            exvactorGiveStepWorkSequence.BeginSequenceAction(backAction,inskip);
        }
    }

    /// <summary>
    /// 垃圾场镜头
    /// </summary>
    /// <param name="backAction"></param>
    public void DumpWorkAction(Action backAction)
    {
        if (dumpWorkSequence != null)
        {
            dumpWorkSequence.BeginSequenceAction(backAction,inskip);
        }
    }

    /// <summary>
    /// 还原
    /// </summary>
    /// <param name="backAction"></param>
    public void RecovyPlaneSequenceAction(Action backAction)
    {
        if (recovyPlaneSequence != null)
        {
            recovyPlaneSequence.BeginSequenceAction(backAction,inskip);
        }
    }

    public void ExvactorNpcTwoAction(Action backAction)
    {
        if (exvactorNpcTwoSequence != null)
        {
            // The NPC steps use autoSkip, so a cutscene Skip does not change how they start.
            exvactorNpcTwoSequence.BeginSequenceAction(backAction, autoSkip);
        }
    }

    public void ExvactorNpcOneAction(Action backAction)
    {
        if (exvactorNpcOneSequence != null)
        {
            exvactorNpcOneSequence.BeginSequenceAction(backAction, autoSkip);
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        // Registers this site on the garbage controller so that mission nodes can reach it, for
        // example to reset inskip.
        if (collider.gameObject.name == "ParkCube")
        {
            CarParkGameRule.single.garbageAnimationControl.enterLandFill = this;
            PlayOpenAnimation();
        }
    }

    public void OnTriggerExit(Collider collider)
    {
        if (collider.gameObject.name == "ParkCube")
        {
            // Unregistered on exit; mission code checks enterLandFill for null before using it.
            CarParkGameRule.single.garbageAnimationControl.enterLandFill = null;
            // Clearing isWorking does not stop the running step; the loop just ends after the
            // current pass, unless the truck comes back before then.
            isWorking = false;
        }
    }

    // A disable stops the sequences under this object, and with them a running cycle, so the next
    // entry starts a new one.
    void OnDisable()
    {
        isCycling = false;
    }

    public void PlayOpenAnimation()
    {
        isWorking = true;
        isClose = false;
        // A truck back before the running cycle ended keeps that cycle going instead of starting a
        // second one beside it.
        if (!isCycling)
        {
            isCycling = true;
            StartWorkANimation();
        }
    }

    /// <summary>
    /// 垃圾填埋场工作环境
    /// </summary>
    public void StartWorkANimation()
    {
        // Any leftover steps are discarded so that a new cycle always begins with NPC one.
        workActionList.Clear();
        workActionList.Add(ExvactorNpcOneAction);
        workActionList.Add(ExvactorNpcTwoAction);
        WorkAnimationCycle();
    }

    public void WorkAnimationCycle()
    {
        // Each NPC step calls back here, so the loop advances only when a sequence finishes.
        if (workActionList.Count > 0)
        {
            Action<Action> step = workActionList[0];
            workActionList.RemoveAt(0);
            step(WorkAnimationCycle);
        }
        else
        {
            // An empty queue is refilled only while a truck is present; e.g. if the truck leaves
            // during NPC two, the loop ends once that step finishes.
            if (isWorking)
            {
                workActionList.Add(ExvactorNpcOneAction);
                workActionList.Add(ExvactorNpcTwoAction);
                // The first refilled step runs directly, which has the same effect as calling
                // WorkAnimationCycle again.
                Action<Action> step = workActionList[0];
                workActionList.RemoveAt(0);
                step(WorkAnimationCycle);
            }
            else
            {
                // Cleared only here or in OnDisable, so the next PlayOpenAnimation starts a fresh
                // cycle.
                isCycling = false;
            }
        }
    }
}
