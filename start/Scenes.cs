// The start's scenes and prefabs, built in code with the game's own components and wired as the scene files would wire them.
using System;
using System.Linq;
using Geo;
using I2.Loc;
using MoreGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Start.Ui;

namespace Start
{
    public static class Scenes
    {
        /// <summary>
        /// Scene builders are keyed by scene name and prefab factories by resource path, so each
        /// key must match the name it is later loaded by, as "Card" and "ElementDirectory" do in
        /// Level and Topic.
        /// </summary>
        public static void Register()
        {
            // Logo builds nothing; Program hands it to Engine.Start and then loads Main itself.
            SceneManager.Builders["Logo"] = () => { };
            SceneManager.Builders["Loading"] = Loading;
            SceneManager.Builders[nameof(NameScene.Main)] = MainScreen;
            SceneManager.Builders[nameof(NameScene.Topic)] = Topic;
            SceneManager.Builders[nameof(NameScene.Zone)] = Zone;
            SceneManager.Builders[nameof(NameScene.Level)] = Level;
            SceneManager.Builders[nameof(NameScene.Shop)] = Shop;
            SceneManager.Builders[nameof(NameScene.Settings)] = Settings;
            Resources.Prefabs["Card"] = Card;
            Resources.Prefabs["ElementDirectory"] = ElementDirectory;
            // The analytics prefab is keyed by AnalyticsController's own path constant and is a
            // single GAv4 object holding GoogleAnalyticsV4.
            Resources.Prefabs[Analytics.AnalyticsController.PathResourcesPrefab] = () => Obj("GAv4").AddComponent<GoogleAnalyticsV4>().gameObject;
            Resources.Prefabs["InterstitialBanner"] = Interstitial;
        }

        private static void Loading()
        {
            var go = Obj("Loading");
            // Loading and AutoChangeCultureInfo share one root object, with no canvas.
            go.AddComponent<Loading>();
            go.AddComponent<AutoChangeCultureInfo>();
        }

        private static void MainScreen()
        {
            // Canvas with banner false gives Menu1 and Menu2 as music and no banner place on this
            // screen.
            var canvas = Canvas("Menu", false);
            var main = Obj("Main", canvas).AddComponent<Main>();
            var shop = Button("ButtonShop", canvas, main.OnClickPurchase, "ButtonBuyShuffleAndNoAds");
            Button("ButtonSettings", canvas, main.OnClickOptions, "ButtonSettings");
            Button("MoreGames", canvas, main.OnClickMoreGames).gameObject.AddComponent<MoreGamesButton>();
            var map = Obj("Map", canvas);
            // The order matters: topics[0], AmericaAustraliaAndOceania, becomes the base topic of
            // States, and topics[4], World, gets the lock icon and the world tutorial.
            var types = new[] { TypeTopic.AmericaAustraliaAndOceania, TypeTopic.Europe, TypeTopic.Asia, TypeTopic.Africa, TypeTopic.World };
            var topics = types.Select(t =>
            {
                var go = Obj("Topic" + t, map);
                go.AddComponent<Image>();
                Text("Label", go, t.ToTerm());
                // The Over image is made here as a child of the topic and passed as its
                // GameObject; Set returns the ButtonTopic, which becomes the array entry.
                return go.AddComponent<ButtonTopic>().Set("_type", t, "_over", Image("Over", go, "TopicOver").gameObject, "_sound", Sound("Click"), "_main", main);
            }).ToArray();
            var states = Obj("TopicStates", map);
            var body = Obj("Body", states);
            Text("Label", body, TypeTopic.States.ToTerm());
            states.AddComponent<ButtonExtraTopic>().Set("_type", TypeTopic.States, "_baseTopic", topics[0], "_body", body, "_sound", Sound("Click"));
            var icon = Image("IconNotPurchased", topics[4].gameObject, "Lock").gameObject.AddComponent<IconNotPurchasedTopic>().Set("_topic", TypeTopic.World);
            var hint = Obj("HintTouchTopic", canvas);
            // Both tutorial labels are created inactive on the canvas, not under the hint.
            hint.AddComponent<HintTouchTopic>().Set("_topics", topics, "_arm", Image("Arm", hint, "Arm").gameObject,
                "_labelTutorial0", Text("TutorialTouchTopic", canvas, "TutorialTouchTopic", false).gameObject,
                "_labelTutorial1", Text("TutorialTouchSelectTopic", canvas, "TutorialTouchSelectTopic", false).gameObject);
            var world = Obj("TutorialTopicWorld", canvas);
            Text("TutorialTopicWorldText", world, "TutorialTopicWorld");
            world.AddComponent<TutorialTopicWorld>().Set("_topic", topics[4]);
            var cups = Obj("Cups", canvas);
            // Six topics, the five above plus States, times two mechanics give twelve cups, named
            // e.g. CupEuropeFindPairHidden.
            foreach (var t in types.Append(TypeTopic.States))
                foreach (var m in new[] { Mechanics.FindPair, Mechanics.FindPairHidden })
                {
                    var cup = Obj("Cup" + t + m, cups);
                    cup.AddComponent<Animator>();
                    cup.AddComponent<IconCup>().Set("_topic", t, "_mechanics", m, "_cubFindPair", Art("CupFindPair"),
                        "_cubFindPairHidden", Art("CupFindPairHidden"), "_image", cup.AddComponent<Image>(), "_sound", Sound("Cup"));
                }
            // Main's own fields are set last, once the shop button, the mechanics menu, the
            // inactive NoAds image and the World lock icon exist.
            main.Set("_menuSelectionMechanics", MenuMechanics(canvas), "_buttonShop", shop.gameObject,
                "_noAds", Image("NoAds", canvas, "NoAds", false).gameObject, "_icon", icon);
        }

        private static void Topic()
        {
            var canvas = Canvas("Menu");
            var background = Image("Background", canvas).gameObject.AddComponent<SelectorBack>();
            // BackTopic is a private nested type, so it is found by reflection and its array is
            // made with Array.CreateInstance to match the field's element type.
            var backType = typeof(SelectorBack).GetNestedType("BackTopic", System.Reflection.BindingFlags.NonPublic);
            var backs = Array.CreateInstance(backType, 6);
            for (var i = 0; i < backs.Length; i++)
                backs.SetValue(Activator.CreateInstance(backType).Set("Sprite", Art("Background" + (TypeTopic)i), "Topic", (TypeTopic)i), i);
            background.Set("_values", backs);
            var topic = Obj("Topic", canvas).AddComponent<Topic>();
            Text("LabelTopic", canvas).gameObject.AddComponent<LabelTopic>();
            var tutorial = Obj("TutorialZones", canvas);
            var body = Obj("Body", tutorial);
            Text("Text", body, "TutorialZonesOpenOneAfterAnother");
            // The tutorial component is added inline here, and its OnClickClose becomes the Ok
            // button's action.
            Button("OkTutorialZones", body, tutorial.AddComponent<TutorialZonesOpenOneAfterAnother>().Set("_body", body).OnClickClose, "ButtonOk");
            var list = Obj("Zones", canvas);
            // Nine zones, Zone1 to Zone9; each button runs zone.OnClick and then shows the
            // tutorial body, in the order the listeners were added.
            var zones = Many(9, i =>
            {
                var go = Obj("Zone" + (i + 1), list);
                var zone = go.AddComponent<ButtonZone>();
                var button = go.AddComponent<Button>();
                button.onClick.AddListener(zone.OnClick);
                button.onClick.AddListener(() => body.SetActive(true));
                return zone.Set("_number", Text("Number", go), "_animator", go.AddComponent<Animator>(), "_stars", Obj("Stars", go).AddComponent<ParticleSystem>(),
                    "_light", Image("Light", go, "ZoneLight"), "_imageButton", go.AddComponent<Image>(), "_premiun", Art("ZonePremium"), "_normal", Art("Zone"),
                    "_current", Art("ZoneCurrent"), "_lock", Image("Lock", go), "_premiunLock", Art("LockPremium"), "_levelLock", Art("LockLevel"),
                    "_soundPlay", Sound("Play"), "_soundError", Sound("Error"), "_soundOpen", Sound("Open"));
            });
            // The mechanics icon has no click action of its own and a FindPair label; it gets a
            // mechanics menu of its own on this canvas.
            var icon = Button("IconMechanics", canvas, null, Mechanics.FindPair.ToTerm());
            icon.gameObject.AddComponent<IconMechanics>().Set("_findPair", Art("MechanicsFindPair"), "_findPairHidden", Art("MechanicsFindPairHidden"),
                "_menuSelectionMechanics", MenuMechanics(canvas), "_icon", icon.image);
            var directory = Obj("Directory", canvas);
            directory.AddComponent<Animator>();
            // "ElementDirectory" is the key registered in Register, so this prefab comes from the
            // ElementDirectory factory below.
            var show = directory.AddComponent<Directory>().Set("_prefabElement", Resources.Load<ElementDirectory>("ElementDirectory"),
                "_parentElements", Obj("Elements", directory).transform);
            // The two lambdas capture the Directory component, one opening it and one closing it.
            Button("ButtonDirectory", canvas, () => show.Show(true), "LabelDirectory");
            Button("CloseDirectory", directory, () => show.Show(false), "ButtonClose");
            // Back gets DisableButtonOnTutorial with ZonesOpenOneAfterAnother as its only listed
            // tutorial.
            Button("Back", canvas, topic.OnClickBack, "ButtonBack").gameObject.AddComponent<DisableButtonOnTutorial>()
                .Set("_tutorials", new[] { Tutorial.ZonesOpenOneAfterAnother });
            topic.Set("_menuShare", MenuShare(canvas), "_zones", zones);
        }

        private static void Zone()
        {
            var canvas = Canvas("Menu");
            var zone = Obj("Zone", canvas).AddComponent<Zone>();
            Text("TextIndex", canvas).gameObject.AddComponent<TextIndex>();
            var scroll = Obj("Scroll", canvas).AddComponent<ScrollRect>();
            // Twelve level buttons under the scroll; _normalPositionX is i / 11, from 0 for the
            // first to 1 for the twelfth, e.g. 5 / 11, about 0.45, for ButtonLevel6.
            var levels = Many(12, i =>
            {
                var go = Obj("ButtonLevel" + (i + 1), scroll.gameObject);
                var level = go.AddComponent<ButtonLevel>();
                // The locked and the unlocked face share the name Level plus the number; only the
                // locked one forwards clicks, to OnClickDisable.
                var disabled = Obj("Level" + (i + 1), go);
                disabled.AddComponent<Image>().sprite = Art("LevelLocked");
                disabled.AddComponent<Button>().onClick.AddListener(level.OnClickDisable);
                var enabled = Obj("Level" + (i + 1), go);
                return level.Set("_disabled", disabled, "_labelDisabled", Text("Number", disabled), "_enabled", enabled, "_label", Text("Number", enabled),
                    "_top", enabled.AddComponent<Image>(), "_topNormal", Art("LevelTop"), "_topCompleted", Art("LevelTopCompleted"),
                    "_topFullCompleted", Art("LevelTopFullCompleted"), "_button", enabled.AddComponent<ButtonColliderTrigger>(),
                    "_stars", Many(3, s => { var star = Image("Star", enabled, "Star").gameObject; star.AddComponent<Animator>(); return star; }),
                    "_normalPositionX", i / 11f, "_soundStars", Sound("Stars"));
            });
            // Two locks, Lock1 and Lock2, sit among the level buttons, each with a Stars text.
            var locks = Many(2, i =>
            {
                var go = Obj("Lock" + (i + 1), scroll.gameObject);
                go.AddComponent<Animator>();
                go.AddComponent<Lock>();
                Text("Stars", go);
                return go;
            });
            var need = Obj("MenuNeedMoreStars", canvas);
            Text("Text", need, "TextNeedMoreStars");
            Button("CloseNeedMoreStars", need, zone.OnClickCloseMenuNeedMoreStars, "ButtonOk");
            // The need-more-stars menu starts hidden; its Ok button calls
            // OnClickCloseMenuNeedMoreStars.
            need.SetActive(false);
            Button("Back", canvas, zone.OnClickBack, "ButtonBack");
            zone.Set("_levels", levels, "_locks", locks, "_scrollRect", scroll, "_menuShare", MenuShare(canvas), "_menuNeedMoreStars", need, "_soundUnlock", Sound("Unlock"));
        }

        private static void Level()
        {
            var canvas = Canvas("Level");
            var level = Obj("Level", canvas).AddComponent<Level>();
            var field = Obj("Field", canvas);
            ((RectTransform)field.transform).sizeDelta = new Vector2(900, 1200);
            var grid = field.AddComponent<GridLayoutGroup>();
            grid.spacing = new Vector2(20, 20);
            var timer = Obj("Timer", canvas);
            var home = Button("Home", canvas, level.OnClickBack);
            // Home lists three tutorials for DisableButtonOnTutorial, where the Topic screen's
            // Back lists one.
            home.gameObject.AddComponent<DisableButtonOnTutorial>().Set("_tutorials", new[] { Tutorial.LevelNameCapital, Tutorial.LevelNameFlag, Tutorial.LevelCapitalFlag });
            var end = Obj("Ending", canvas);
            var ending = end.AddComponent<LevelEnding>();
            // The ending gets its replay button, win and lose texts, three stars and two sounds,
            // and then starts hidden.
            ending.Set("_buttonReplay", Button("Replay", end, ending.OnClickReplay, "ButtonReplay").gameObject, "_textWin", Text("TextWin", end, "TextWin"),
                "_textLose", Text("TextLose", end, "TextLose"), "_stars", Many(3, i => Image("EndingStar", end, "Star")), "_soundWin", Sound("Win"), "_soundLose", Sound("Lose"));
            Button("Ok", end, ending.OnClickOk, "ButtonOk");
            end.SetActive(false);
            var rate = Obj("MenuRate", canvas);
            var menuRate = rate.AddComponent<MenuRate>().Set("_soundShow", Sound("Show"));
            Text("Title", rate, "TitleRate");
            Text("Text", rate, "TextRate");
            Button("Rate", rate, menuRate.OnClickRate, "ButtonRate");
            Button("Later", rate, menuRate.OnClickLater, "ButtonLater");
            Button("Never", rate, menuRate.OnClickNever, "ButtonNever");
            // The rate menu is wired to its three buttons and starts hidden.
            rate.SetActive(false);
            var hints = Obj("TutorialLevel", canvas);
            var tutorial = hints.AddComponent<TutorialLevel>();
            // The select-card label is created inactive, and its text gets an empty term so that
            // it still has a Localize.
            var label = Obj("LabelSelectCard", hints, false);
            Text("Text", label, "");
            var panel = Obj("PanelFindNext", hints);
            var text = Text("Text", panel, "TutorialLevelFindNext");
            Button("OkFindNext", panel, tutorial.OnClickOkPanelFindNext, "ButtonOk");
            panel.SetActive(false);
            tutorial.Set("_arm", Image("Arm", hints, "Arm", false).gameObject, "_labelSelectCard", label, "_left", Obj("Left", hints), "_right", Obj("Right", hints),
                "_panel", panel, "_text", text.GetComponent<Localize>());
            // "Card" is the prefab key from Register; the timer's Set returns the LevelTimer
            // itself, which is what _timer receives.
            level.Set("_field", grid, "_prefabCard", Resources.Load<Card>("Card"), "_home", home, "_ending", ending, "_menuRate", menuRate, "_tutorialLevel", tutorial,
                "_timer", timer.AddComponent<LevelTimer>().Set("_content", Image("TimerFill", timer), "_star1", Image("TimerStar1", timer, "Star"),
                    "_star2", Image("TimerStar2", timer, "Star"), "_soundAlarm", Sound("Alarm")),
                "_soundSelect", Sound("Select"), "_soundWrong", Sound("Wrong"));
        }

        private static void Shop()
        {
            var canvas = Canvas("Menu", false);
            var shop = Obj("Shop", canvas).AddComponent<Shop>();
            var scroll = Obj("Scroll", canvas).AddComponent<ScrollRect>();
            // One Grayscale material is shared by every product panel.
            var gray = new Material { name = "Grayscale" };
            var types = (TypeProduct[])Enum.GetValues(typeof(TypeProduct));
            var panels = types.Select((t, i) =>
            {
                var go = Obj("Product" + t, scroll.gameObject);
                var panel = go.AddComponent<PanelProduct>();
                // NormalizedY runs from 1 for the first product to 0 for the last: with three
                // products, 1, 0.5 and 0.
                panel.NormalizedY = 1 - i / (types.Length - 1f);
                return panel.Set("_type", t, "_image", Image("Image", go, "Product" + t), "_description", Text("Description", go, "DescriptionProduct" + t).GetComponent<Localize>(),
                    "_button", Button("Buy" + t, go, panel.OnClickBuy, "ButtonBuy"), "_price", Text("Price", go), "_grayscale", gray);
            }).ToArray();
            // The arrow button has no click action; the scroll's value changes reach it through
            // OnScolling.
            var arrow = Button("Arrow", canvas, null).gameObject.AddComponent<Arrow>().Set("_scroll", scroll);
            scroll.onValueChanged.AddListener(arrow.OnScolling);
            Button("Back", canvas, shop.OnClickBack, "ButtonBack");
            shop.Set("_scroll", scroll, "_products", panels, "_arrow", arrow);
        }

        private static void Settings()
        {
            var canvas = Canvas("Menu");
            var settings = Obj("Settings", canvas).AddComponent<Settings>();
            // Clicking gives each settings button a click sound, as the toggles get theirs below.
            Button("Back", canvas, settings.OnClickBack, "ButtonBack").Clicking();
            settings.Set("_buttonShop", Button("ButtonShop", canvas, settings.OnClickShop, "ButtonBuyShuffleAndNoAds").Clicking().gameObject);
            Button("RestorePurchases", canvas, settings.OnClickRestorePurchases, "ButtonRestorePurchases").Clicking();
            var languages = Obj("Languages", canvas);
            var group = languages.AddComponent<ToggleGroup>();
            // Two language toggles share one ToggleGroup; each change of a toggle, on or off,
            // calls its own SetLanguage.ApplyLanguage, as the lambda ignores the new value.
            foreach (var language in new[] { "English", "Russian" })
            {
                var go = Obj(language, languages);
                var toggle = go.AddComponent<Toggle>();
                toggle.group = group;
                var set = go.AddComponent<SetLanguage>();
                set._Language = language;
                toggle.onValueChanged.AddListener(on => set.ApplyLanguage());
                go.AddComponent<SetterToogleLanguage>();
                // The toggle's sound is passed 0.5 as _delayBeforeWork.
                go.AddComponent<PlaySoundOnClickToggle>().Set("_sound", Sound("Click"), "_delayBeforeWork", 0.5f);
                Text("Label", go, "Label" + language);
            }
            var list = Obj("LanguageList", canvas);
            list.AddComponent<Dropdown>().captionText = Text("Caption", list);
            // The dropdown's terms are listed in the same order as the toggles, English then
            // Russian.
            list.AddComponent<LocalizeDropdown>()._Terms.AddRange(new[] { "LabelEnglish", "LabelRussian" });
            Button("Mute", canvas, null).Clicking().gameObject.AddComponent<ButtonMuteSound>().Set("_spriteOn", Art("SoundOn"), "_spriteOff", Art("SoundOff"));
            Button("Rate", canvas, null, "ButtonRate").Clicking().gameObject.AddComponent<ButtonRate>();
            // The version text gets 1.0 as its VERSION parameter.
            Text("Version", canvas, "TextVersion").gameObject.AddComponent<LocalizationParamsManager>().SetParameterValue("VERSION", "1.0", false);
        }

        /// <summary>
        /// The card prefab: its root Image is passed as _back together with five tint colors, and
        /// clicks on the root go to Card.OnClick.
        /// </summary>
        private static GameObject Card()
        {
            var go = Obj("Card");
            var back = go.AddComponent<Image>();
            var card = go.AddComponent<Card>();
            go.AddComponent<Button>().onClick.AddListener(card.OnClick);
            card.TransformHint = Obj("Hint", go).transform;
            var flag = Obj("Flag", go);
            var image = Image("FlagImage", flag);
            image.gameObject.AddComponent<AspectRatioFitter>();
            var pick = Image("Pick", go, "Pick");
            var wrong = Image("Wrong", go, "Wrong");
            // Pick and Wrong start disabled.
            pick.enabled = wrong.enabled = false;
            // The label gets an empty term so that GetComponent<Localize> finds one to pass as
            // _localize.
            return card.Set("_animator", go.AddComponent<Animator>(), "_localize", Text("Label", go, "").GetComponent<Localize>(), "_imageBody", flag, "_image", image,
                "_pick", pick, "_wrong", wrong, "_back", back, "_backName", new Color(0.8f, 0.9f, 1f), "_backCapital", new Color(1f, 0.9f, 0.8f),
                "_backNameHidden", new Color(0.7f, 0.85f, 1f), "_backCapitalHidden", new Color(1f, 0.85f, 0.7f), "_disable", new Color(0.6f, 0.6f, 0.6f)).gameObject;
        }

        private static GameObject ElementDirectory()
        {
            var go = Obj("ElementDirectory");
            // Each directory entry gets a light blue background image on its root.
            go.AddComponent<Image>().color = new Color(0.9f, 0.95f, 1f);
            return go.AddComponent<ElementDirectory>().Set("_flag", Image("Flag", go), "_name", Text("Name", go), "_capital", Text("Capital", go)).gameObject;
        }

        private static GameObject Interstitial()
        {
            var go = Obj("InterstitialBanner");
            go.tag = "InterstitialBanner";
            var banner = go.AddComponent<interstitialBannerController>();
            // Close calls banner.Destroy and starts hidden; waitShowCloseBtn is passed 3.
            var close = Button("InterstitialClose", go, banner.Destroy);
            close.image.sprite = Art("Close");
            close.gameObject.SetActive(false);
            // The field names are lowercase as declared on interstitialBannerController, since Set
            // matches names exactly.
            return banner.Set("image", Button("InterstitialImage", go, banner.click).image, "closeBtn", close.gameObject, "waitShowCloseBtn", 3).gameObject;
        }
    }
}
