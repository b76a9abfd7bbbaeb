/*
 * Settings screen with toggles for sound, vibration and control mode. On enable, each checkbox's
 * starting state comes from the saved game settings. Each click handler plays the click sound,
 * swaps the localisation key on the button's first child and refreshes its text, then updates the
 * matching setting. The back button closes settings at the midpoint of a one-second fade and
 * reactivates whichever panel opened it.
 */
using UnityEngine;

public class SettingsPanel : MonoBehaviour
{
    #region var
    public UIButton soundOnOffButton;
    public UIButton vibrationOnOffButton;
    public UIButton autoManualButton;
    #endregion

    #region functions

    private void OnEnable()
    {
        // The control checkbox counts as checked only when the stored mode is Accelerometer; any
        // other mode shows it unchecked.
        soundOnOffButton.GetComponent<UICheckbox>().StartsChecked = (Singleton<DataManager>.Instance.gameData.settings.soundOnOff == OnOff.On);
        vibrationOnOffButton.GetComponent<UICheckbox>().StartsChecked = (Singleton<DataManager>.Instance.gameData.settings.VibrationOnOff == OnOff.On);
        autoManualButton.GetComponent<UICheckbox>().StartsChecked = (Singleton<DataManager>.Instance.gameData.settings.controlMode == VehicleControlMode.Accelerometer);
    }

    public void OnSoundOnOffButtonClicked(bool isChecked)
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");
        if (isChecked)
        {
			// SetText reads the key, so the key must be assigned before SetText is called.
			soundOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Sound On";
            soundOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
            // Sound is unmuted at once, and the saved setting is updated to match.
            Singleton<SoundController>.Instance.UnMuteAll();
            Singleton<DataManager>.Instance.gameData.settings.soundOnOff = OnOff.On;
        }
        else
        {
			soundOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Sound Off";
            soundOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
            Singleton<SoundController>.Instance.MuteAll();
            Singleton<DataManager>.Instance.gameData.settings.soundOnOff = OnOff.Off;
        }
    }

    public void OnVibrationOnOffButtonClicked(bool isChecked)
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        if (isChecked)
        {
			vibrationOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Vibrate On";
            vibrationOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
            // Only the stored setting changes here; nothing vibrates or stops vibrating
            // immediately.
            Singleton<DataManager>.Instance.gameData.settings.VibrationOnOff = OnOff.On;

        }
        else
        {
			vibrationOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Vibrate Off";
            vibrationOnOffButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
            Singleton<DataManager>.Instance.gameData.settings.VibrationOnOff = OnOff.Off;
        }
    }
         
    public void OnAutoManualButtonClicked(bool isChecked)
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");

        // In VR mode the label is forced to Gyroscope and the checkbox state is ignored, so no
        // control mode is written.
        if (Singleton<GameManager>.Instance.inVrMode == true)
        {
			autoManualButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Gyroscope";
            autoManualButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
        }
        else
        {
            if (isChecked)
            {
				autoManualButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Accelerometer";
                autoManualButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
                // Control mode changes are written to DataManager.vehicleControlMode.
                Singleton<DataManager>.Instance.vehicleControlMode = VehicleControlMode.Accelerometer;
               
            }
            else
            {
				autoManualButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().key = "Manual";
                autoManualButton.transform.GetChild(0).GetComponent<Renvonix.CSVParser.Localizer>().SetText();
                Singleton<DataManager>.Instance.vehicleControlMode = VehicleControlMode.Manual;
            }
        }
       
    }

    public void OnBackButtonClick()
    {
        Singleton<SoundController>.Instance.PlaySFX("ButtonClick");
        Singleton<FadeInOutPanel>.Instance.StartFadeInOut(
        null,
        () =>
        {
            Singleton<UIManager>.Instance.ToggleSettingPanel(false);
            // panelBeforeSettingPanel is set by the start and pause panels when they open
            // settings, and that panel is shown again here.
            Singleton<UIManager>.Instance.panelBeforeSettingPanel.SetActive(true);
           
        },
        null,
        1F);
    }


    #endregion
}
