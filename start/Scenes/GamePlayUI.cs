// Scene "GamePlay": the NGUI root and its panels (splash, menu, shop and its popups, settings, pause,
// game over, quit, HUD), their faders, and every button wired to the method its name gives.
using UnityEngine;
using static Start.Scenes.SceneParts;

namespace Start.Scenes
{
	public static partial class GamePlayScene
	{
		/// <summary>
		/// Builds the GamePlay UI under one root in a fixed order: menu, shop (through BuildShop),
		/// settings, pause, game over, quit, then the HUD. The closing block hands panel and HUD
		/// references to the shop's NewUIcontrol, so it has to run after BuildShop has set
		/// ui.shopPanel and after the HUD has set the power-up and label fields it copies.
		/// </summary>
		static void BuildUI(UIControl ui)
		{
			// Far above the road, so the UI's colliders never touch the game's.
			GameObject root = Obj("UI Root", null, 0, 100, 0);
			// The camera is a child of the root, so it sits at the root's height. NGUI's UICamera
			// on it is what turns clicks into the buttons' onClick delegates.
			GameObject uiCam = Obj("Camera", root);
			uiCam.AddComponent<Camera>();
			uiCam.AddComponent<UICamera>();

			// Of all the panels built here, only the menu is created active; every other panel and
			// popup starts inactive.
			ui.splashPanel = Panel("SplashPanel", root, false);

			GameObject menu = ui.menuPanel = Panel("MenuPanel", root, true);
			menu.AddComponent<FedIn>();
			// The fade-out is added disabled. It reads ui.playGameObj at this moment, so a later
			// assignment to that field does not reach menuOut; its hudPanel is filled in only once
			// the HUD exists.
			FedOutMenu menuOut = menu.AddComponent<FedOutMenu>();
			menuOut.enabled = false;
			menuOut.uicontrol = ui;
			menuOut.playGameObj = ui.playGameObj;
			// The menu's GO button is the only one that also gets a UIAnchor and
			// ButtonEffectScript. The shop's own "GO" button is a separate plain button bound to
			// the same method.
			GameObject go = Btn(menu, "GO", ui);
			go.AddComponent<UIAnchor>();
			go.AddComponent<ButtonEffectScript>();
			// Each string is both the child's name and the method on ui that its click calls. "FB"
			// and "Twitter" are built again on the game-over panel as separate objects bound to
			// the same methods.
			Btns(menu, ui, "shop", "equip", "setting", "MoreGames", "FB", "Twitter");

			BuildShop(ui, root);

			GameObject setting = ui.settingPanel = Panel("SettingPanel", root, false);
			setting.AddComponent<FedIn>();
			// Each setting group is a plain parent holding two buttons and two state labels, and
			// ui keeps the group and both labels. Both labels are created enabled with their text;
			// nothing here hides either one.
			ui.soundBG = Obj("SoundBG", setting);
			Btns(ui.soundBG, ui, "SoundOn", "SoundOff");
			ui.soundOn = Label(ui.soundBG, "SoundIsOn", "Sound: on").gameObject;
			ui.soundOff = Label(ui.soundBG, "SoundIsOff", "Sound: off").gameObject;
			ui.vibrateBG = Obj("VibrateBG", setting);
			Btns(ui.vibrateBG, ui, "VibrateOn", "VibrateOff");
			ui.vibrateOn = Label(ui.vibrateBG, "VibrateIsOn", "Vibration: on").gameObject;
			ui.vibrateOff = Label(ui.vibrateBG, "VibrateIsOff", "Vibration: off").gameObject;
			ui.controleBG = Obj("ControlBG", setting);
			Btns(ui.controleBG, ui, "Tild", "Button");
			ui.tild = Label(ui.controleBG, "TildSelected", "Control: tilt").gameObject;
			ui.button = Label(ui.controleBG, "ButtonSelected", "Control: buttons").gameObject;
			// Three of the four back buttons are kept in ui fields. backFromSetting is not kept,
			// though its click still reaches ui.
			ui.backForMenu = Btn(setting, "backFromMenuFun", ui);
			ui.backForGamePlay = Btn(setting, "backFromGamePlayFun", ui);
			ui.backForGameOver = Btn(setting, "backFromGameOverFun", ui);
			Btn(setting, "backFromSetting", ui);

			GameObject pause = ui.pausePanel = Panel("PausePanel", root, false);
			pause.AddComponent<FedIn>();
			// The pause panel carries two disabled fade-outs, one for resume and one for restart,
			// and each is given ui.
			FedOutPauseMenuFroresume resume = pause.AddComponent<FedOutPauseMenuFroresume>();
			resume.enabled = false;
			resume.uicontrol = ui;
			FedOutPauseMenuFromRestart restart = pause.AddComponent<FedOutPauseMenuFromRestart>();
			restart.enabled = false;
			restart.uicontrol = ui;
			Btns(pause, ui, "resume", "reloadfromPause", "gamePlayOption", "back", "Store");

			GameObject over = ui.gameOverPanel = Panel("GameOverPanel", root, false);
			over.AddComponent<FedIn1>();
			FedOutGameOverMenu overOut = over.AddComponent<FedOutGameOverMenu>();
			overOut.enabled = false;
			overOut.uicontrol = ui;
			// These labels start empty, and no field here keeps them.
			Label(over, "TotalCoin", "");
			Label(over, "Distance", "");
			Label(over, "HighDistance", "");
			Btns(over, ui, "reloadfromGameOver", "gameOverOption", "back", "Store", "reload", "FB", "Twitter");

			GameObject quit = ui.Quit = Panel("Quit", root, false);
			quit.AddComponent<FedIn>();
			FedOutQuitFromNo no = quit.AddComponent<FedOutQuitFromNo>();
			no.enabled = false;
			no.uicontrol = ui;
			Btns(quit, ui, "yes", "no");

			GameObject hud = ui.hudPanel = Panel("HudPanel", root, false);
			// Set only now because the HUD panel is created after the menu's fade-out.
			menuOut.hudPanel = hud;
			Btn(hud, "pause", ui);
			ui.distanceText = Label(hud, "DistanceText", "0");
			ui.stareCollectText = Label(hud, "StarText", "0");
			ui.newRecordText = Label(hud, "NewRecordText", "");
			// One HealthBar sprite serves both ui.healthBarSprite and, below, nui.healthBarSprite.
			ui.healthBarSprite = Obj("HealthBar", hud).AddComponent<UISprite>();
			// LowHealthBlood is an active object whose sprite is disabled. BloodPatch is the
			// reverse: its object is created inactive while its sprite component stays enabled.
			Obj("LowHealthBlood", hud).AddComponent<UISprite>().enabled = false;
			Obj("BloodPatch", hud, 0, 0, 0, null, false).AddComponent<UISprite>();
			// The x values step by 0.2 from -0.3 to 0.3, giving four evenly spaced slots.
			// powerUps1 and powerUps2x are passed on to nui as its shield and x power-ups.
			ui.powerUps1 = PowerUp(hud, "powerUpsP1", ui, -0.3f);
			ui.powerUps2 = PowerUp(hud, "powerUpsP2", ui, -0.1f);
			ui.powerUps3 = PowerUp(hud, "powerUpsP3", ui, 0.1f);
			ui.powerUps2x = PowerUp(hud, "powerUps2xfun", ui, 0.3f);

			// GetComponent finds the NewUIcontrol that BuildShop added to the shop panel.
			NewUIcontrol nui = ui.shopPanel.GetComponent<NewUIcontrol>();
			nui.gameOverPanel = over;
			nui.pausePanel = pause;
			nui.shieldPowerUps = ui.powerUps1;
			nui.xPowerUps = ui.powerUps2x;
			nui.healthBarSprite = ui.healthBarSprite;
			nui.starCounttext = ui.stareCollectText;
			nui.distText = ui.distanceText;
			nui.recordText = ui.newRecordText;
		}

		/// <summary>The shop (UIControl's and NewUIcontrol's, which share its "+N" and bullet labels) and
		/// its popups.</summary>
		static void BuildShop(UIControl ui, GameObject root)
		{
			// The shop starts inactive with FedIn enabled, while FadeOutShop and FadeinShop are
			// added disabled.
			GameObject shop = ui.shopPanel = Panel("ShopPanel", root, false);
			shop.AddComponent<FedIn>();
			shop.AddComponent<FadeOutShop>().enabled = false;
			shop.AddComponent<FadeinShop>().enabled = false;
			// NewUIcontrol lives on the shop panel itself, where BuildUI later looks it up.
			NewUIcontrol nui = shop.AddComponent<NewUIcontrol>();
			nui.gamePlayObj = ui.playGameObj;
			ui.shopSilvercoinText = Label(shop, "SilverCoins", "");
			ui.totalGoldenCoin = Label(shop, "GoldenCoins", "");
			nui.totalCoin = Label(shop, "TotalCoins", "").gameObject;
			// All seven coin-total fields refer to the single TotalCoins label object.
			nui.gun1TotalCoin = nui.gun2TotalCoin = nui.gun3TotalCoin = nui.gun4TotalCoin = nui.totalCoin;
			nui.shieldTotalCoin = nui.shockTotalCoin = nui.HealthTotalCoin = nui.totalCoin;

			// Array order sets the gun number. For example, i = 2 gives n = "3": row "Gun3",
			// select button "selectedMachineGun", label "Gun3Bullets", button "Gun3Ammo" and popup
			// "Gun3Popup" with buy1Gun3 to buy4Gun3 and cancelGun3PopUp.
			string[] guns = { "selectedSimpleGun", "selectedShotGun", "selectedMachineGun", "selectedAK47Gun" };
			GameObject[] tints = new GameObject[4], bullets = new GameObject[4], panels = new GameObject[4], popups = new GameObject[4];
			for (int i = 0; i < 4; i++)
			{
				string n = (i + 1).ToString();
				GameObject row = Obj("Gun" + n, shop);
				// The tint sits under the select button, not under the row.
				tints[i] = Obj("Gun" + n + "Tint", Btn(row, guns[i], ui)).AddComponent<UISprite>().gameObject;
				bullets[i] = Label(row, "Gun" + n + "Bullets", "").gameObject;
				// The ammo buttons target nui; every other gun button targets ui.
				Btn(row, "Gun" + n + "Ammo", nui);
				panels[i] = Obj("Gun" + n + "Panel", row);
				// Popups are parented to the root, not the shop, so deactivating the shop does not
				// deactivate them.
				GameObject popup = popups[i] = Panel("Gun" + n + "Popup", root, false);
				popup.AddComponent<FadeinPopUp>();
				Btns(popup, ui, "buy1Gun" + n, "buy2Gun" + n, "buy3Gun" + n, "buy4Gun" + n, "cancelGun" + n + "PopUp");
			}
			// The loop's arrays are unrolled into numbered fields. Each bullet object is shared:
			// nui gets the GameObject and ui gets its UILabel.
			ui.gun1Alpha = tints[0]; ui.gun2Alpha = tints[1]; ui.gun3Alpha = tints[2]; ui.gun4Alpha = tints[3];
			nui.gun1Bullet = bullets[0]; nui.gun2Bullet = bullets[1]; nui.gun3Bullet = bullets[2]; nui.gun4Bullet = bullets[3];
			ui.gun1BulletText = bullets[0].GetComponent<UILabel>(); ui.gun2BulletText = bullets[1].GetComponent<UILabel>();
			ui.gun3BulletText = bullets[2].GetComponent<UILabel>(); ui.gun4BulletText = bullets[3].GetComponent<UILabel>();
			ui.gun1Panel = nui.panelGun1 = panels[0]; ui.gun2Panel = nui.panelGun2 = panels[1];
			ui.gun3Panel = nui.panelGun3 = panels[2]; ui.gun4Panel = nui.panelGun4 = panels[3];
			ui.panelPurchageGun1 = popups[0]; ui.panelPurchageGun2 = popups[1]; ui.panelPurchageGun3 = popups[2]; ui.panelPurchageGun4 = popups[3];

			// Power-ups: the shop's "+N" counts, NewUIcontrol's totals and 20-coin buttons.
			GameObject health = Obj("Health", shop), shield = Obj("Shield", shop), shock = Obj("Shock", shop), x = Obj("X2", shop);
			// X2 gets only xShop and XCount. Unlike health, shield and shock, it has no Ammo
			// button, Total label or Panel.
			Btn(health, "healthShop", ui);
			Btn(shield, "shieldShop", ui);
			Btn(shock, "ShockShop", ui);
			Btn(x, "xShop", ui);
			// Each count label is shared by UIControl and NewUIcontrol through chained assignment.
			ui.healthText = nui.healthCounttext = Label(health, "HealthCount", "");
			ui.shieldText = nui.shieldCounttext = Label(shield, "ShieldCount", "");
			ui.shockText = nui.shockCounttext = Label(shock, "ShockCount", "");
			ui.xText = nui.xcountText = Label(x, "XCount", "");
			Btn(health, "healthAmmo", nui);
			Btn(shield, "shieldAmmo", nui);
			Btn(shock, "shockAmmo", nui);
			nui.healthTotal = Label(health, "HealthTotal", "").gameObject;
			nui.shieldTotal = Label(shield, "ShieldTotal", "").gameObject;
			nui.shockTotal = Label(shock, "ShockTotal", "").gameObject;
			ui.healthPanel = nui.panelHealth = Obj("HealthPanel", health);
			ui.shieldPanel = nui.panelShield = Obj("ShieldPanel", shield);
			ui.shockPanel = nui.panelShock = Obj("ShockPanel", shock);
			Btns(shop, ui, "BuyGoldenCoin", "backFromShop", "backTomenu", "GO");

			GameObject powerUps = ui.panelPurchagePowerUps = Panel("PowerUpsPopup", root, false);
			powerUps.AddComponent<FadeinPopUp>();
			Btns(powerUps, ui, "buyHealth", "buyShock", "buyShield", "buy2X", "cancelPowerUps");
			ui.PowerhealthText = Label(powerUps, "PowerHealth", "");
			ui.PowershieldText = Label(powerUps, "PowerShield", "");
			ui.PowershockText = Label(powerUps, "PowerShock", "");
			ui.PowerxText = Label(powerUps, "PowerX", "");

			// The buy-golden-coins popup: buyIt only logs (no purchase is made here).
			GameObject coins = ui.purchageCoinPopUp = Panel("CoinPopup", root, false);
			// The coin popup uses FadeinPopUp, like the gun and power-up popups.
			coins.AddComponent<FadeinPopUp>();
			Btns(coins, ui, "buyIt", "cancelPurchageCoin");

			// Both not-enough popups get FedIn and FadeOutPopUp, each left enabled, plus fixed
			// text and a cancel button bound to ui.
			GameObject silver = ui.noEnoughSilverPopup = Panel("NoSilverPopup", root, false);
			silver.AddComponent<FedIn>();
			silver.AddComponent<FadeOutPopUp>();
			Label(silver, "NoSilverText", "Not enough silver coins");
			Btn(silver, "canceSilverCoinPopup", ui);
			GameObject golden = ui.noEnoughGoldenPopup = Panel("NoGoldenPopup", root, false);
			golden.AddComponent<FedIn>();
			golden.AddComponent<FadeOutPopUp>();
			Label(golden, "NoGoldenText", "Not enough golden coins");
			Btn(golden, "CancelBuyPopUp", ui);
		}

		/// <summary>A HUD power-up button: child 0 shows it ready, child 1 running; its collider and
		/// anchor are what UIControl locks and moves.</summary>
		static GameObject PowerUp(GameObject hud, string method, UIControl ui, float x)
		{
			// For example, x = -0.3 gives localPosition (-0.3, -0.4, 0) and anchor offset (-0.3,
			// 0.07); the collider is a 0.1 cube.
			GameObject b = Btn(hud, method, ui);
			b.transform.localPosition = new Vector3(x, -0.4f, 0);
			Box(b, 0.1f, 0.1f, 0.1f);
			b.AddComponent<UIAnchor>().relativeOffset = new Vector2(x, 0.07f);
			// Ready is created before Running, which makes it child 0. Running is created
			// inactive.
			Obj("Ready", b);
			Obj("Running", b, 0, 0, 0, null, false);
			return b;
		}

		/// <summary>
		/// The UIPanel is added whether the object is active or not.
		/// </summary>
		static GameObject Panel(string name, GameObject parent, bool active)
		{
			GameObject go = Obj(name, parent, 0, 0, 0, null, active);
			go.AddComponent<UIPanel>();
			return go;
		}

		static UILabel Label(GameObject parent, string name, string text)
		{
			// The label is added to a fresh child object and its text set right away.
			UILabel label = Obj(name, parent).AddComponent<UILabel>();
			label.text = text;
			return label;
		}

		/// <summary>A button named after the method its click runs on target.</summary>
		static GameObject Btn(GameObject parent, string method, MonoBehaviour target)
		{
			// One string is both the object's name and the method name EventDelegate binds on
			// target, so renaming one means renaming the other.
			GameObject go = Obj(method, parent);
			go.AddComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
			return go;
		}

		static void Btns(GameObject parent, MonoBehaviour target, params string[] methods)
		{
			// Buttons are created as siblings in argument order.
			foreach (string m in methods)
			{
				Btn(parent, m, target);
			}
		}
	}
}
