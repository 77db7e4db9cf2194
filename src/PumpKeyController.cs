/*
 * Turns a 3D key through three positions; each release on it steps the state Auto, Off, Manual,
 * then back to Auto. SetPumpState rotates the key and applies the effect of each position on the
 * pump, gauges, particles, score and captain dialog. Start restores Manual when PumpOn was saved
 * and Off otherwise. It calls SetPumpState with bFirstTime, which skips the pickup score and
 * dialogs for that restore. Manual switches the pump on only when the fire hose and gas detector
 * have been used; otherwise it costs points and falls back to Off.
 */
using UnityEngine;

public class PumpKeyController : MonoBehaviour
{
    public  Vector3     manualRotation = Vector3.zero;        // 0
    public  Vector3     offRotation = Vector3.zero;           // 1
    public  Vector3     autoRotation = Vector3.zero;          // 2
    public  KeyState    curState = KeyState.Off;

    public  GaudgeBar   pressureBar;
    public  GaudgeBar   temperatureBar;

    private bool bSelected;
    private Vector3 originalSize;

    void Start()
    {
        originalSize = transform.localScale;
        if (PlayerProfile.PumpOn) 
        {
            curState = KeyState.Manual;

        }else curState = KeyState.Off;

        SetPumpState(bFirstTime: true);
    }

    

    protected void ClickedOnObject3D(TouchInfo3D touchInfo)
    {
        Vector3 newSize = originalSize * 0.95f;
        LeanTween.scale(gameObject, newSize, 0.2f).setEase(LeanTweenType.easeOutQuart);
        bSelected = true;
    }

    protected void CancelledOnScreen3D(TouchInfo3D touchInfo)
    {
        LeanTween.scale(gameObject, originalSize, 0.2f).setEase(LeanTweenType.easeInQuart);
    }


    /// <summary>
    /// Decrementing relies on the enum order shown in the field comments: Auto 2 to Off 1 to Manual
    /// 0, and Manual goes to -1, which wraps to Auto.
    /// </summary>
    protected virtual void ExitOnObject3D()
    {
        curState--;
        if ((int) curState < 0) curState = KeyState.Auto;

        if (bSelected) SetPumpState();
    }


    private void SetPumpState(bool bFirstTime = false)
    {
        // Each case sets the rotation the key tweens to at the end; the Manual refusal path
        // returns before that, so the key does not turn.
        Vector3 targetRotation = Vector3.zero;
        string pumpState = Localisation.instance.GetText("ID_PumpState_Manual");
        switch (curState)
        {
            case KeyState.Manual:
                pumpState = Localisation.instance.GetText("ID_PumpState_Manual");
                targetRotation = manualRotation;
                break;
            case KeyState.Off:
                pumpState = Localisation.instance.GetText("ID_PumpState_Off");
                targetRotation = offRotation;
                break;
            case KeyState.Auto:
                pumpState = Localisation.instance.GetText("ID_PumpState_Auto");
                targetRotation = autoRotation;
                break;
        }

        // Because Manual always steps on to Auto, and only Auto clears PumpOn and closes the
        // gauges, Off is reached with the pump already off.
        if (curState == KeyState.Manual)
        {        
            //Turn on pump only if FirefightingKit has been used and Gascator has been used
            if (PlayerProfile.FirehoseUsed && PlayerProfile.GasDetectorUsed)
            {
                ControlBoxParticleController.instance.StopEmit();
                pressureBar.Open();
                temperatureBar.Open();
                PlayerProfile.PumpOn = true;

                // give score
                if(bFirstTime == false)
                {
                    ScoresManager.instance.ScoreSwitchFirepumpOn();

                    
                    string dialogMessage = Localisation.instance.GetText("ID_Pump_On");
                    string[] texts = new string[] { dialogMessage };
                    DialogBox_Cabin.instance.ShowWithTexts(texts, 1.5f, ExpressionType.Captain_Happy, false);
                }
            }
            else
            {
                // The state is forced back to Off so the next release steps to Manual again and
                // retries.
                curState = KeyState.Off;

                // The 200-point penalty is applied even when bFirstTime is set.
                ScoresManager.instance.UpdateScore(-200, "ID_Error", "ID_Error", string.Empty, false);

                string dialogMessage = Localisation.instance.GetText("ID_PumpWrong");
                string[] texts = new string[] { dialogMessage };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0.5f, ExpressionType.Captain_Depress, false);

                return;
            }
        }
        else if (curState == KeyState.Off)
        {
            ControlBoxParticleController.instance.StartEmit();

            // Switching off scores and shows the dialog only after the toolkit is collected and
            // not during the Start restore.
            if (PlayerProfile.ToolkitCollected && bFirstTime == false)
            {
                string dialogMessage = Localisation.instance.GetText("ID_FirePump_SwitchedOff");
                string[] texts = new string[] { dialogMessage };
                DialogBox_Cabin.instance.ShowWithTexts(texts, 0.5f, ExpressionType.Captain_Happy, false);

                ScoresManager.instance.ScoreSwitchFirepumpOff();
                
            }
        }
        else
        {
            // Auto is the only branch that writes PumpOn false and closes both gauges.
            ControlBoxParticleController.instance.StartEmit();
            PlayerProfile.PumpOn = false;
            pressureBar.Close();
            temperatureBar.Close();
        }
            
        LeanTween.rotateLocal(gameObject, targetRotation, 0.2f).setEase(LeanTweenType.linear);
    }

}
