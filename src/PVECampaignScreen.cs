/*
 * Runs the campaign map screen. On each activation it groups the non-hidden missions onto one
 * plate per chapter and location, then starts a coroutine that plays the map changes caused by the
 * last completed mission and only afterwards gives control to the player. The coroutine plays that
 * mission's completion, makes newly hidden missions disappear and newly revealed ones appear,
 * marks each chapter's recommended plate, and picks a selection. Choosing a chapter shows only
 * that chapter's plates. Side panels replace one another and block map scrolling while they are
 * open, and LateUpdate springs the map toward the focused plate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zenmetor.Plugins.AStoreReview;
using Zenmetor.ContractKiller3.Game.Server;
using Zenmetor.ContractKiller3.Model;
using UnityEngine;

namespace Zenmetor.ContractKiller3
{
    /// <summary>
    /// IsCached returns true, so the instance and its fields outlive deactivation. OnActivate
    /// rebuilds the plate map, and OnDeactivate resets the per-visit state.
    /// </summary>
    public class PVECampaignScreen : TreeNodesScreen
    {
        /// <summary>
        /// Active exactly while the map cannot be controlled, because ToggleMapCanBeControlled sets
        /// it to the inverse of _canBeControlled.
        /// </summary>
        public GameObject Blocker;
        public CampaignMap CampaignMap;
        public CampaignSelection CampaignSelection;
        public ChapterSelectionPanel ChapterSelectionPanel;
        public ChapterInfoOverlayPlate ChapterInfoOverlayPlate;
        public IntelPlate IntelPlate;
        public UIWidget ArrowRestrictionZone;
        /// <summary>
        /// Shown during the completion intel animation and while a key mission appears.
        /// </summary>
        public GameObject Highlighter;
        public float Speed = 10f;
        /// <summary>
        /// Spring strength that AutoScrollToFocusedMission uses. The reorganization coroutine
        /// multiplies it by 1.6 and restores it afterwards, for example 5 becomes 8 and then 5
        /// again.
        /// </summary>
        public float AutoScrollDamping = 5f;

        /// <summary>
        /// Static, so it survives reactivation. When it is true, the reorganization coroutine
        /// reopens a side panel for the plate it selects. ShowSidePanel sets it and
        /// HideCurrentSidePanel clears it.
        /// </summary>
        public static bool LastTimeSidePanelWasShown = false;

        //future cache, avoid huge amount of memory reallocation at runtime
        private List<MissionRef> _missionsToHide = new List<MissionRef>();
        /// <summary>
        /// Missions revealed by the last completion. CreatePlate fills the list, the coroutine
        /// animates it, and OnDeactivate empties it.
        /// </summary>
        private List<MissionRef> _missionsToShow = new List<MissionRef>();
        /// <summary>
        /// Objects currently asking for map scrolling to be off. The screen itself and each open
        /// side panel act as keys. Scrolling is on only when this set is empty and the map can be
        /// controlled.
        /// </summary>
        private HashSet<UnityEngine.Object> _mapScrollDisablers = new HashSet<UnityEngine.Object>();

        /// <summary>
        /// Static so the choice persists between activations. The coroutine reads it at its start
        /// to restore the previous selection.
        /// </summary>
        private static string _lastSelectedMissionId;
        /// <summary>
        /// Stays false during reorganization. It gates plate clicks, the play button and map
        /// presses.
        /// </summary>
        private bool _canBeControlled;
        /// <summary>
        /// Holds the last completed mission's id only on the first activation after a completion.
        /// Otherwise it is null. A non-empty value also forces the recommended plate to be selected
        /// and triggers the after-mission story dialog.
        /// </summary>
        private string _lastCompletedMissiondID;
        /// <summary>
        /// The completed-missions list without its last entry. CreatePlate uses it to work out
        /// which missions were visible before the last completion.
        /// </summary>
        private List<CompletedMissionData> _completedMissionsExceptLast;
        /// <summary>
        /// Set by CreatePlate when it reaches the last completed mission. The coroutine plays its
        /// completion, then removes it from the plate and nulls the field.
        /// </summary>
        private MissionRef _lastCompletedMission;

        private ChapterRef _selectedChapter;
        private ChapterRef _currentChapter;
        /// <summary>
        /// Set when a chapter is chosen, so that CheckSelection runs once in the next Update.
        /// </summary>
        private bool _chapterChangedCheckSelection;

        /// <summary>
        /// Plates keyed by chapter and then by location, so missions sharing a location in a
        /// chapter share one plate. AddPlate uses Dictionary.Add, which throws on a duplicate
        /// location; this is why CreatePlate looks up an existing plate first.
        /// </summary>
        private Dictionary<ChapterRef, Dictionary<LocationRef, MissionNodePlate>> _platesMap = new Dictionary<ChapterRef, Dictionary<LocationRef, MissionNodePlate>>();

        public bool HasSidePanel
        {
            get { return _currentSidePanel != null;}
        }

        private MissionNodePlate _selectedPlate;
        private MissionNodePlate _focusedPlate;
        /// <summary>
        /// While this is true, LateUpdate moves the map toward _focusedPlate. It clears itself once
        /// the remaining distance is under 0.5.
        /// </summary>
        private bool _autoScroll;
        /// <summary>
        /// Whether user scrolling stays disabled while the auto-scroll runs.
        /// </summary>
        private bool _autoScrollBlocksScroll;
        /// <summary>
        /// Offset added to the auto-scroll target. Its value depends on whether a side panel is
        /// open; see SetFocusedPlate.
        /// </summary>
        private Vector3 _autoScrollFocusShift;

        /// <summary>
        /// Rebuilt from the reference data on every activation. GetRefs reads it.
        /// </summary>
        private List<MissionRef> _allMissions;

        private CampaignScreenSidePanel _currentSidePanel;

        /// <summary>
        /// Static memory of the last selected plate in each chapter. CheckSelection uses it to
        /// restore a chapter's selection when the player returns to that chapter.
        /// </summary>
        private static Dictionary<ChapterRef, MissionNodePlate> _lastSelectedPlateInChapter = new Dictionary<ChapterRef, MissionNodePlate>();

        /// <summary>
        /// Callback that Init stored while reorganization was running. The coroutine invokes it and
        /// clears it as its final step.
        /// </summary>
        private System.Action<PVECampaignScreen> _delayedInitAction;
        public bool IsReorganizing {get; private set;}

        /// <summary>
        /// Runs the callback now if the map is settled. Otherwise it defers the callback to the end
        /// of MapReorganizationCoroutine, so callers never act on a map that is still animating.
        /// </summary>
        public void Init(System.Action<PVECampaignScreen> delayedInitAction)
        {
            if(IsReorganizing)
                _delayedInitAction = delayedInitAction;
            else
                LangUtils.InvokeEvent(delayedInitAction, this);
        }

        void Start()
        {
            CampaignMap.OnPress += OnMapPress;
        }

        /// <summary>
        /// The selection check that OnChapterSelected requested runs here one frame later, and only
        /// once per request.
        /// </summary>
        void Update()
        {
            if(_chapterChangedCheckSelection)
            {
                CheckSelection();
                _chapterChangedCheckSelection = false;
            }

            // Env.isSidePanel works as a one-shot request to close the side panel. It is consumed
            // here.
            if(Env.isSidePanel)
            {
                HideCurrentSidePanel();
                Env.isSidePanel = false;
            }
        }

        public override string TopPanelTitle
        {
            get {return "LID_CAMPAIGN_SCREEN_TITLE";}
        }

        public override BottomBoard.Category BottomBoardCategory
        {
            get {return BottomBoard.Category.Campaign;}
        }

        public override System.Action Play
        {
            get {return OnPlayButton;}
        }

        public override bool IsCached()
        {
            return true;
        }

        /// <summary>
        /// _platesMap is cleared and _allMissions rebuilt before Populate, because GetRefs and
        /// CreatePlate read both of them.
        /// </summary>
        protected override void OnActivate()
        {
            CampaignMap.OnActivate();
            CampaignSelection.SetTarget(null);
            ToggleHighlighter(false);
            _platesMap.Clear();

            _allMissions = Env.play.reference.GetAll<MissionRef>().FindAll(m => !m.hidden);

            // Runs only on the first activation after a completion, because MapChangesShowed is
            // then set. For example, completed missions [a, b, c] give the last id c and the
            // before-list [a, b].
            if (Env.staticData.LastMissionCompleted && !Env.staticData.MapChangesShowed)
            {
                _lastCompletedMissiondID = Env.play.rules.gameState.PlayerData.CompletedMissions_02.Last().Id;
                _completedMissionsExceptLast = Env.play.rules.gameState.PlayerData.CompletedMissions_02.ToList();
                _completedMissionsExceptLast.RemoveAt(_completedMissionsExceptLast.Count - 1);
                Env.staticData.MapChangesShowed = true;
            }
            else
            {
                _lastCompletedMissiondID = null;
            }

            Populate();
            ChapterSelectionPanel.Init(OnChapterSelected);

            // The z and w components of the clip region are its width and height, so the map gets
            // the visible panel size.
            Vector2 screenSpaceMapSize = new Vector2(ScrollView.panel.baseClipRegion.z, ScrollView.panel.baseClipRegion.w);
            CampaignMap.Init(screenSpaceMapSize);

            // Control stays disabled until this coroutine finishes.
            StartCoroutine(MapReorganizationCoroutine());
        }

        /// <summary>
        /// _platesMap is left as it is here and cleared in OnActivate. The static selection memory
        /// is also kept.
        /// </summary>
        protected override void OnDeactivate()
        {
            CampaignMap.OnDeactivate();
            _missionsToHide.Clear();
            _missionsToShow.Clear();
            _mapScrollDisablers.Clear();
            _lastCompletedMission = null;
            _selectedChapter = null;
            _currentChapter = null;
            _selectedPlate = null;
            _focusedPlate = null;
            _autoScroll = false;
            _autoScrollBlocksScroll = false;
            _currentSidePanel = null;
        }

        public override string GetScreenName()
        {
            // Combines "PVEregion", the selected chapter's episode id (or the current chapter's
            // when none is selected), and the side panel's type name with its namespace-qualified
            // base-class prefix removed. For example, an open timer panel in episode 3 gives
            // "PVEregion3Timer".
            return "PVEregion" + (_selectedChapter != null ? _selectedChapter.episode_id : _currentChapter.episode_id) + (_currentSidePanel != null ? _currentSidePanel.GetType().ToString().Replace("Zenmetor.ContractKiller3.CampaignScreenSidePanel", string.Empty) : string.Empty);
        }

        protected void SetSelection(MissionNodePlate plate)
        {
            SetSelection(plate, true);
        }

        /// <summary>
        /// Selects the plate's chapter, shows the selector ring only when showSelector is true,
        /// starts an auto-scroll that blocks user scrolling, and puts the selector in compact mode.
        /// The coroutine passes false so that no ring shows during animations.
        /// </summary>
        protected void SetSelection(MissionNodePlate plate, bool showSelector)
        {
            SelectChapterWithPlate(plate);
            CampaignSelection.SetTarget(showSelector ? plate : null);
            SetFocusedPlate(plate, true);
            CampaignSelection.ToggleFullMode(false);
            base.SetSelection(plate);
        }

        protected override void UpdatePlates(){}

        /// <summary>
        /// Clicks are ignored while the map cannot be controlled, on the already selected plate
        /// while its panel is open, and on plates that cannot be selected or are locked. Any other
        /// click selects the plate and opens its side panel.
        /// </summary>
        public override void OnPlateClicked(TreeNodePlate plate)
        {
            if (!_canBeControlled)
                return;

            if (_currentSidePanel != null && plate == _selectedPlate)
                return;

            if (!(plate as MissionNodePlate).CanBeSelected)
                return;

            if ((plate as MissionNodePlate).State == TreeNodePlateState.LOCKED)
                return;

            base.OnPlateClicked(plate);
            ShowSidePanelForSelectedPlate();
        }

        public override void OnPlatePressed(bool pressed)
        {
            // Shrinks the selector to 85% while a plate is held down.
            CampaignSelection.SetTargetScale(pressed ? 0.85f : 1f);
        }

        protected override List<TreeNodeRef> GetRefs()
        {
            return _allMissions.Cast<TreeNodeRef>().ToList();
        }

        protected override bool IsRefEarned(string id)
        {
            // Always false, so the base never treats a ref as earned. Mission availability is
            // checked in ShowSidePanelForMission instead.
            return false;
        }

        protected override bool IsRefLocked(string id)
        {
            return false;
        }

        protected override void OnSelectionChanged(TreeNodePlate selectedPlate)
        {
            // Remembers the selection twice: as a static mission id for the next activation, and
            // per chapter for CheckSelection.
            _selectedPlate = selectedPlate as MissionNodePlate;
            if (_selectedPlate != null && _selectedPlate.CurrentMission != null)
            {
                _lastSelectedMissionId = _selectedPlate.CurrentMission.id;
            }
            if (_selectedChapter != null && _selectedPlate != null)
            {
                _lastSelectedPlateInChapter[_selectedChapter] = _selectedPlate;
            }
        }

        /// <summary>
        /// The first press opens the selected plate's panel, and a press while a panel is open is
        /// handed to that panel. Presses are ignored while the chapter overlay blocks the chapter.
        /// </summary>
        public void OnPlayButton()
        {
            if (!_canBeControlled)
                return;

            if (ChapterInfoOverlayPlate.IsActive())
                return;

            if (_currentSidePanel == null)
                ShowSidePanelForSelectedPlate();
            else
                _currentSidePanel.OnPlayButton();
        }

        protected override Vector3 GetNodeCoords(TreeNodeRef nodeRef)
        {
            MissionRef missionRef = nodeRef as MissionRef;
            // The location's x and y become the plate's local position, with z set to zero.
            return new Vector2(missionRef.location_ref.x, missionRef.location_ref.y);
        }

        /// <summary>
        /// hiddenNow means the mission is hidden with the current progress. hiddenBefore means it
        /// was hidden before the last completion, and it equals hiddenNow when no completion is
        /// pending. Missions hidden in both states get no plate. Null is returned for missions
        /// added to an existing plate, so only the first mission at a location yields a new plate.
        /// </summary>
        protected override TreeNodePlate CreatePlate(TreeNodeRef nodeRef)
        {
            MissionRef missionRef = nodeRef as MissionRef;
            bool hiddenNow = !Env.play.IsMissionShown(nodeRef.id);
            bool hiddenBefore = !string.IsNullOrEmpty(_lastCompletedMissiondID) ? !Env.play.IsMissionShown(nodeRef.id, _completedMissionsExceptLast) : hiddenNow;
            if (hiddenNow && hiddenBefore)
                return null;

            MissionNodePlate plate = GetPlate(missionRef);
            bool plateWasCreated = false;

            if (plate == null)
            {
                plate = base.CreatePlate(null) as MissionNodePlate;
                plate.SetMarkerRestrictionWidget(ArrowRestrictionZone);
                plate.Chapter = missionRef.chapter_ref;
                plate.SetState(TreeNodePlateState.AVAILABLE);
                plate.transform.localPosition = GetNodeCoords(missionRef);
                AddPlate(missionRef.chapter_ref, missionRef.location_ref, plate);
                plateWasCreated = true;
            }

            // A mission revealed by the completion is not added to its plate yet; the coroutine
            // adds it during the appear animation. The completed mission and missions that became
            // hidden are added now and removed after their animations.
            if (hiddenBefore && !hiddenNow)
                _missionsToShow.Add(missionRef);
            else if (nodeRef.id == _lastCompletedMissiondID)
            {
                _lastCompletedMission = missionRef;
                plate.AddMission(missionRef);
            }
            else if (!hiddenBefore && hiddenNow)
            {
                _missionsToHide.Add(missionRef);
                plate.AddMission(missionRef);
            }
            else
                plate.AddMission(missionRef);

            // A single PVP mission marks the whole plate as PVP, so clicking it opens the PVP
            // landing screen instead of a side panel.
            if (missionRef.mission_type == MissionType.pvp)
                plate.IsPVP = true;
            
            return plateWasCreated ? plate : null;
        }

        private void OnChapterSelected(ChapterRef selectedChapter)
        {
            // A chapter change re-initializes the overlay with Refresh as its callback. If the
            // overlay then blocks the chapter, the selection is cleared and Play is locked. The
            // navigation event is skipped for the first selection.
            bool chapterChanged = _selectedChapter != selectedChapter;
            bool firstSelection = _selectedChapter == null;
            _selectedChapter = selectedChapter;

            if (chapterChanged)
            {
                ChapterInfoOverlayPlate.Init(_selectedChapter, Refresh);
                if (ChapterInfoOverlayPlate.IsActive())
                {
                    IntelPlate.Hide();
                    CampaignSelection.SetTarget(null);
                    _selectedPlate = null;
                    ScreensManager.Instance.BottomBoard.SetPlayButtonLock(true);
                }
                else
                {
                    IntelPlate.Init(_selectedChapter, _lastCompletedMission, _completedMissionsExceptLast);
                    if (ScreensManager.Instance != null)
                        ScreensManager.Instance.BottomBoard.SetPlayButtonLock(false);
                }

                if (!firstSelection)
                    Env.kontagent.NAV__NAVIGATION(GetScreenName());
            }

            // Only the selected chapter's plates are shown, and none at all when the overlay
            // blocks it. The selection check is deferred to Update unless the chapter is blocked.
            bool chapterIsBlocked = ChapterInfoOverlayPlate.IsActive();
            foreach (ChapterRef chapter in _platesMap.Keys)
            {
                bool shown = chapter == selectedChapter && !chapterIsBlocked;
                foreach (MissionNodePlate plate in _platesMap[chapter].Values)
                    plate.SetShown(shown);
            }

            _chapterChangedCheckSelection = !chapterIsBlocked;
        }

        private void OnMapPress(bool press)
        {
            if (!_canBeControlled)
                return;

            // A press during an auto-scroll that leaves scrolling enabled cancels it, so the
            // player's drag wins. Releasing the press closes any side panel.
            if (press && _autoScroll && !_autoScrollBlocksScroll)
                ToggleAutoScroll(false);

            if (!press)
                HideCurrentSidePanel();
        }

        private IEnumerator MapReorganizationCoroutine()
        {
            IsReorganizing = true;
            // The static id is copied before the selections below change it through
            // OnSelectionChanged.
            string lastSelectedMissionId = _lastSelectedMissionId;
            _currentChapter = GetCurrentChapter();
            ChapterSelectionPanel.Select(_currentChapter);
            float selectionDampingBefore = CampaignSelection.Damping;
            float autoScrollDampingBefore = AutoScrollDamping;
            // Selection and auto-scroll run 1.6 times stiffer during the animations. Both values
            // are restored near the end.
            CampaignSelection.Damping *= 1.6f;
            AutoScrollDamping *= 1.6f;
            ToggleMapCanBeControlled(false);
            SelectChapter(null);

            WaitForEndOfFrame nextFrame = new WaitForEndOfFrame();
            yield return nextFrame;
            yield return nextFrame;

            if (_lastCompletedMission != null)
            {
                MissionNodePlate completedPlate = GetPlate(_lastCompletedMission);
                SetSelection(completedPlate, false);
                // Waits until auto-scroll has brought the plate into view before its completion
                // plays.
                while (_autoScroll)
                    yield return nextFrame;
                completedPlate.PlayCompletion();
                IntelPlate.TryPlayAnimation(completedPlate);
                // The highlighter is used only when the intel plate actually started an animation.
                bool showHighlight = IntelPlate.IsAnimating();
                if (showHighlight)
                    ToggleHighlighter(true);
                while (completedPlate.IsAnimating() || IntelPlate.IsAnimating())
                    yield return nextFrame;
                if (showHighlight)
                    ToggleHighlighter(false);
                // After its animation, the completed mission is taken off its plate.
                completedPlate.RemoveMission(_lastCompletedMission);
                _lastCompletedMission = null;
            }

            foreach (MissionRef mission in _missionsToHide)
            {
                MissionNodePlate plate = GetPlate(mission);
                SetSelection(plate, false);
                SelectChapter(mission.chapter_ref);
                // The wait ends either when the scroll stops or when the plate is no longer shown,
                // so a hidden plate doesn't stall the sequence.
                while (_autoScroll && plate.IsShown)
                    yield return nextFrame;
                plate.PlayDisappear();
                while (plate.IsAnimating())
                    yield return nextFrame;
                plate.RemoveMission(mission);
            }

            foreach (MissionRef mission in _missionsToShow)
            {
                MissionNodePlate plate = GetPlate(mission);
                SetSelection(plate, false);
                SelectChapter(mission.chapter_ref);
                while (_autoScroll && plate.IsShown)
                    yield return nextFrame;
                // The mission is attached only now, so it is absent from its plate until the
                // appear animation starts.
                plate.AddMission(mission);
                plate.PlayAppear();
                if (plate.IsKeyMission)
                    ToggleHighlighter(true);
                while (plate.IsAnimating())
                    yield return nextFrame;
                if (plate.IsKeyMission)
                    ToggleHighlighter(false);
            }

            MissionNodePlate recommendedPlateInCurrentChapter = null;
            // Every chapter gets a recommended plate, but only the one in the current chapter is a
            // candidate for selection.
            foreach (ChapterRef chapter in _platesMap.Keys)
            {
                MissionNodePlate recommendedPlate = FindRecommendedMissionPlate(chapter);
                if (recommendedPlate != null)
                {
                    recommendedPlate.SetRecommended();
                    if (chapter == _currentChapter)
                        recommendedPlateInCurrentChapter = recommendedPlate;
                }
            }

            // Fallback order: the previously selected mission's plate; the recommended plate when
            // there is no previous plate or a completion was just shown; and, if that is null or
            // locked, the first plate that isn't locked. For example, right after a completion the
            // recommended plate wins even if another plate was selected before.
            MissionNodePlate plateToSelect = GetPlate(lastSelectedMissionId);
            if (plateToSelect == null || !string.IsNullOrEmpty(_lastCompletedMissiondID))
                plateToSelect = recommendedPlateInCurrentChapter;
            if (plateToSelect == null || plateToSelect.State == TreeNodePlateState.LOCKED)
                plateToSelect = _plates.Find(p => p.State != TreeNodePlateState.LOCKED) as MissionNodePlate;
            SetSelection(plateToSelect);

            if (LastTimeSidePanelWasShown)
                ShowSidePanelForSelectedPlate();

            //waiting for selection to be finished
            while (!CampaignSelection.IsTargetSelected || _autoScroll)
                yield return nextFrame;

            while (_currentSidePanel != null && _currentSidePanel.IsAnimating())
                yield return nextFrame;

            ToggleMapCanBeControlled(true);
            CampaignSelection.Damping = selectionDampingBefore;
            AutoScrollDamping = autoScrollDampingBefore;

            Env.rateMe.TryToShow();
            Env.play.TryToShowOneTimeOffer();
            Env.offers.TryShowLimitedTimeOfferPopup();
            Env.play.TryToShowCVAOffer();
            Env.notifications.TryShowEnableAnyNotificationsPopup();
            // The story dialog appears only after the completion changes have been shown.
            if (!string.IsNullOrEmpty(_lastCompletedMissiondID))
                Env.play.TryToShowStoryDialog(_lastCompletedMissiondID, StoryDialogRef.Placement.AfterMission);

            // The flag is cleared before the delayed action runs, so an Init call made from inside
            // that action runs immediately.
            IsReorganizing = false;
            Env.events.TryShowNewVIPEventPopup();
            LangUtils.InvokeEvent(_delayedInitAction, this);
            _delayedInitAction = null;
        }

        private MissionNodePlate GetPlate(string missionId)
        {
            // A null or empty id yields no plate instead of a reference lookup.
            if (string.IsNullOrEmpty(missionId))
                return null;
            return GetPlate(Env.play.reference.Get<MissionRef>(missionId));
        }

        /// <summary>
        /// Returns null when either the chapter or the location has no entry.
        /// </summary>
        private MissionNodePlate GetPlate(MissionRef mission)
        {
            MissionNodePlate result = null;
            Dictionary<LocationRef, MissionNodePlate> chapterPlates;
            if (_platesMap.TryGetValue(mission.chapter_ref, out chapterPlates))
                chapterPlates.TryGetValue(mission.location_ref, out result);
            return result;
        }

        private void AddPlate(ChapterRef chapter, LocationRef location, MissionNodePlate plate)
        {
            Dictionary<LocationRef, MissionNodePlate> chapterPlates;
            if (!_platesMap.TryGetValue(chapter, out chapterPlates))
            {
                chapterPlates = new Dictionary<LocationRef, MissionNodePlate>();
                _platesMap.Add(chapter, chapterPlates);
            }
            chapterPlates.Add(location, plate);
        }

        /// <summary>
        /// Clearing _selectedChapter makes OnChapterSelected see a change, so the overlay and the
        /// intel plate are re-initialized for the same chapter.
        /// </summary>
        private void Refresh()
        {
            ChapterSelectionPanel.Refresh();
            ChapterRef currentSelection = _selectedChapter;
            _selectedChapter = null;
            OnChapterSelected(currentSelection);
        }

        private void ToggleHighlighter(bool enabled)
        {
            Highlighter.SetActive(enabled);
        }

        private void ToggleMapCanBeControlled(bool toggle)
        {
            // _canBeControlled must be set before ToggleMapScroll, because that method reads it.
            _canBeControlled = toggle;
            Blocker.gameObject.SetActive(!toggle);
            ToggleMapScroll(toggle);
        }

        private void ToggleMapScroll(bool enabled)
        {
            ToggleMapScroll(enabled, this);
        }

        /// <summary>
        /// Each commander counts once because the set ignores duplicates. For example, with a panel
        /// open the set holds the panel and scrolling is off; closing it removes the panel and
        /// scrolling turns on if the map can be controlled. The ScrollView is touched only when the
        /// wanted state differs, and its momentum is zeroed then.
        /// </summary>
        public void ToggleMapScroll(bool enabled, UnityEngine.Object commander)
        {
            bool currentScrollState = ScrollView.enabled;
            if (enabled)
                _mapScrollDisablers.Remove(commander);
            else
                _mapScrollDisablers.Add(commander);
            bool scrollShouldBeEnabled = _mapScrollDisablers.Count == 0 && _canBeControlled;
            if (currentScrollState == scrollShouldBeEnabled)
                return;
            ScrollView.enabled = scrollShouldBeEnabled;
            ScrollView.currentMomentum = Vector3.zero;
            if (scrollShouldBeEnabled)
            {
                ScrollView.Press(true);
                ScrollView.Press(false);
            }
            ScrollView.DisableSpring();
        }

        /// <summary>
        /// Picks the plate whose current mission has the lowest order number, skipping plates
        /// without a mission and orders of -1. For example, orders 4, -1 and 2 select the plate
        /// with 2. On a tie the first plate iterated is kept.
        /// </summary>
        private MissionNodePlate FindRecommendedMissionPlate(ChapterRef chapter)
        {
            MissionNodePlate recommendedPlate = null;
            foreach (MissionNodePlate plate in _platesMap[chapter].Values)
            {
                if (plate.CurrentMission == null)
                    continue;
                if (GetPlateMissionOrder(plate) == -1)
                    continue;
                if (recommendedPlate == null || GetPlateMissionOrder(plate) < GetPlateMissionOrder(recommendedPlate))
                    recommendedPlate = plate;
            }
            return recommendedPlate;
        }

        private ChapterRef GetCurrentChapter()
        {
            // Returns the first uncompleted chapter by order, or the last chapter when all are
            // completed. With no chapters at all, Last throws InvalidOperationException.
            IEnumerable<ChapterRef> chapters = Env.play.reference.GetAll<ChapterRef>().OrderBy(c => c.order);
            ChapterRef currentChapter = chapters.FirstOrDefault(c => !Env.play.IsChapterCompleted(c));
            return currentChapter != null ? currentChapter : chapters.Last();
        }

        private int GetPlateMissionOrder(MissionNodePlate plate)
        {
            // Callers must check that CurrentMission is not null first.
            return plate.CurrentMission.order_number;
        }

        private void SelectChapterWithPlate(TreeNodePlate plate)
        {
            // A null plate, or a plate without a current mission, selects no chapter.
            MissionRef mission = plate != null ? (plate as MissionNodePlate).CurrentMission : null;
            SelectChapter(mission != null ? mission.chapter_ref : null);
        }

        private void SelectChapter(ChapterRef chapter)
        {
            ChapterSelectionPanel.Select(chapter);
        }

        private void CheckSelection()
        {
            // Runs only when there is no selection or the selection belongs to another chapter.
            // Among the shown, selectable plates of the chapter, the last plate selected there
            // wins; otherwise the first one iterated does. The result may be null, which clears
            // the selection.
            if (_selectedPlate == null || _selectedPlate.Chapter != _selectedChapter)
            {
                MissionNodePlate lastSelectedPlate;
                _lastSelectedPlateInChapter.TryGetValue(_selectedChapter, out lastSelectedPlate);

                Dictionary<LocationRef, MissionNodePlate> plates;
                _platesMap.TryGetValue(_selectedChapter, out plates);
                MissionNodePlate availablePlate = null;
                if (plates != null)
                {
                    foreach (MissionNodePlate plate in plates.Values)
                    {
                        if (plate.IsShown && plate.CanBeSelected)
                        {
                            if (lastSelectedPlate == plate || availablePlate == null)
                                availablePlate = plate;
                        }
                    }
                }

                if (_selectedPlate != availablePlate)
                    SetSelection(availablePlate);
            }
        }

        void LateUpdate()
        {
            if (_autoScroll)
                AutoScrollToFocusedMission();
        }

        private void ToggleAutoScroll(bool enabled)
        {
            ToggleAutoScroll(enabled, true);
        }

        /// <summary>
        /// blockMapScroll is stored only when enabling. Disabling always lifts this screen's scroll
        /// block.
        /// </summary>
        private void ToggleAutoScroll(bool enabled, bool blockMapScroll)
        {
            _autoScroll = enabled;
            if (enabled)
                _autoScrollBlocksScroll = blockMapScroll;
            if (_autoScroll)
                ToggleMapScroll(!_autoScrollBlocksScroll);
            else
                ToggleMapScroll(true);
        }

        public void SetFocusedPlate(MissionNodePlate plate, bool blockScroll)
        {
            _focusedPlate = plate;
            ToggleAutoScroll(true, blockScroll);
            // With a panel open, the target shifts left by half the panel's width, for example
            // (-300, 0) for a 600-wide panel. Without a panel it shifts down 80. The shift is read
            // only in LateUpdate, so setting it after ToggleAutoScroll is enough.
            _autoScrollFocusShift = _currentSidePanel != null ? new Vector3(-_currentSidePanel.GetSize().x / 2, 0) : new Vector3(0, -80);
        }

        private void AutoScrollToFocusedMission()
        {
            if (_focusedPlate == null)
            {
                ToggleAutoScroll(false);
                return;
            }

            // The target map offset is the negated plate position plus the shift. It is then
            // clamped so the map's collider never leaves the view.
            Vector3 delta = -_focusedPlate.transform.localPosition + _autoScrollFocusShift;
            BoxCollider mapCollider = ScrollView.GetComponentsInChildren<BoxCollider>(true)[0];
            UIPanel scrollPanel = ScrollView.GetComponent<UIPanel>();

            // Half of the collider's excess over the view, scaled by MapSpeed. For example, a
            // collider 2000 wide, a view 1000 wide and a MapSpeed of 1 give 500, so a plate at x
            // 800 targets -500 instead of -800.
            float hOffset = (mapCollider.size.x - scrollPanel.GetViewSize().x)*0.5f*CampaignMap.MapSpeed;
            float vOffsetTop = ((mapCollider.size.y - scrollPanel.GetViewSize().y)*0.5f - scrollPanel.topAnchor.relative)*CampaignMap.MapSpeed;
            float vOffsetBottom = ((mapCollider.size.y - scrollPanel.GetViewSize().y)*0.5f - scrollPanel.bottomAnchor.relative)*CampaignMap.MapSpeed;

            delta.x = Mathf.Clamp(delta.x, -hOffset, hOffset);
            delta.y = Mathf.Clamp(delta.y, -vOffsetTop, vOffsetBottom);

            // Subtracting the current scroll position leaves the remaining distance. The spring
            // moves the map part of the way each frame, and the scroll stops once less than 0.5
            // remains.
            delta -= ScrollView.transform.localPosition * CampaignMap.MapSpeed;
            float magnitude = delta.magnitude;
            delta = NGUIMath.SpringLerp(Vector3.zero, delta, AutoScrollDamping, RealTime.deltaTime);
            ScrollView.MoveRelative(delta);
            if (magnitude < 0.5f)
                ToggleAutoScroll(false);
        }

        private void ShowSidePanelForSelectedPlate()
        {
            if (_selectedPlate != null)
            {
                MissionRef mission = _selectedPlate.CurrentMission;
                Debug.Log("Mission:"+mission.id);

                // PVP plates switch to the PVP landing screen instead of opening a side panel.
                if (_selectedPlate.IsPVP)
                {
                    ScreensManager.Instance.SwitchTo<PVPLandingScreen>();
                    return;
                }

                ShowSidePanelForMission(mission);
                CampaignSelection.SetTarget(_selectedPlate);
                // Focuses the plate with scrolling blocked, puts the selector in full mode and
                // resets the map scale.
                SetFocusedPlate(_selectedPlate, true);
                CampaignSelection.ToggleFullMode(true);
                CampaignMap.ResetScale();
            }
        }

        private void ShowSidePanelForMission(MissionRef mission)
        {
            ShowSidePanelForMission(mission, false);
        }

        public void ShowSidePanelForMission(MissionRef mission, bool cheat)
        {
            // Checked in order: unmet requirements show the lock panel, a running timer shows the
            // timer panel, and otherwise the briefing opens with the cheat flag passed on.
            if (!Env.play.rules.IsMissionRequirementsMet(mission.id))
            {
                ShowLockedPanel(mission);
                return;
            }

            if (Env.play.rules.IsMissionLockedByTimer(mission.id, Env.serverTime.UtcNow))
            {
                ShowTimerPanel(mission);
                return;
            }

            ShowBriefingPanel(mission, cheat);
        }

        private void ShowTimerPanel(MissionRef mission)
        {
            ShowSidePanel<CampaignScreenSidePanelTimer>(mission, () => CampaignScreenSidePanelTimer.Create(this));
        }

        private void ShowBriefingPanel(MissionRef mission, bool cheat)
        {
            ShowSidePanel<CampaignScreenSidePanelBriefing>(mission, cheat, () => CampaignScreenSidePanelBriefing.Create(this));
        }

        private void ShowLockedPanel(MissionRef mission)
        {
            ShowSidePanel<CampaignScreenSidePanelWeaponLock>(mission, () => CampaignScreenSidePanelWeaponLock.Create(this));
        }

        private T ShowSidePanel<T>(MissionRef mission, Func<CampaignScreenSidePanel> creationAction) where T : CampaignScreenSidePanel
        {
            return ShowSidePanel<T>(mission, false, creationAction);
        }

        private T ShowSidePanel<T>(MissionRef mission, bool cheat, Func<CampaignScreenSidePanel> creationAction) where T : CampaignScreenSidePanel
        {
            // Replacing an open panel hides it, releases its scroll block and shows the new panel
            // with a 0.4 time multiplier. A first panel uses 0.
            float timeMultiplier = _currentSidePanel != null ? 0.4f : 0f;
            if (_currentSidePanel != null)
            {
                _currentSidePanel.Hide();
                ToggleMapScroll(true, _currentSidePanel);
                _currentSidePanel = null;
                Env.kontagent.NAV__NAVIGATION(GetScreenName());
            }

            ChapterSelectionPanel.Hide();
            IntelPlate.Hide();
            // While a panel is open, the back button closes it.
            ScreensManager.Instance.TopBoard.SetBackAction(HideCurrentSidePanel);

            T sidePanel = creationAction.Invoke() as T;
            _currentSidePanel = sidePanel;
            // The new panel becomes a scroll disabler until HideCurrentSidePanel or a replacing
            // panel releases it.
            ToggleMapScroll(false, _currentSidePanel);
            sidePanel.Init(mission, cheat);
            sidePanel.Show(timeMultiplier);
            PVECampaignScreen.LastTimeSidePanelWasShown = true;

            GameMessenger.Get<MessageBriefingSidePanelShowed>().Send(_currentSidePanel);
            Env.kontagent.NAV__NAVIGATION(GetScreenName());
            return sidePanel;
        }

        /// <summary>
        /// Always restores the chapter and intel plates and clears the back action. With a panel
        /// open, it also releases the panel's scroll block, refocuses the selected plate without
        /// blocking scrolling and returns the selector to compact mode.
        /// </summary>
        public void HideCurrentSidePanel()
        {
            ChapterSelectionPanel.Show();
            IntelPlate.Show();
            ScreensManager.Instance.TopBoard.SetBackAction(null);
            if (_currentSidePanel != null)
            {
                ToggleMapScroll(true, _currentSidePanel);
                _currentSidePanel.Hide();
                _currentSidePanel = null;
                GameMessenger.Get<MessageBriefingSidePanelHided>().Send();
                if (_selectedPlate != null)
                {
                    CampaignSelection.SetTarget(_selectedPlate);
                    SetFocusedPlate(_selectedPlate, false);
                    CampaignSelection.ToggleFullMode(false);
                }
                Env.kontagent.NAV__NAVIGATION(GetScreenName());
            }
            PVECampaignScreen.LastTimeSidePanelWasShown = false;
        }
    }
}
