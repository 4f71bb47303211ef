/*
 * Dialog that shows the player's and another user's rank, best score and picture. It then swaps
 * the two panels' positions and changes from the changeRanking view to the selectBoast view. The
 * caller must set otherUser, selfRank and otherRank before Start; selfUser is always taken from
 * SNSManager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using NorneFen;
using NorneFen.SNS;

namespace PopStarArcade
{
    public class UIDlgBoast : NorneFen.UI.UIDialogBase
    {
        public int selfRank;
        public int otherRank;

        /// <summary>
        /// Set from code, not the inspector. Start reads otherUser's name, score and picture, so it
        /// must be assigned before Start.
        /// </summary>
        [NonSerialized]
        public SNSUser selfUser;
        [NonSerialized]
        public SNSUser otherUser;

        public GameObject changeRanking;
        public GameObject selectBoast;

        public Transform objectSelf;
        public UILabel labelSelfRank;
        public UILabel labelSelfScore;
        public UILabel labelSelfName;
        public UITexture textureSelf;
        public Transform objectOther;
        public UILabel labelOtherRank;
        public UILabel labelOtherScore;
        public UILabel labelOtherName;
        public UITexture textureOther;

        public UILabel labelText;

        public float moveDuration = 1.0f;
        public iTween.EaseType easeType = iTween.EaseType.easeInOutCirc;
        public float boastStartDelay = 1f;
        public float boastEndDelay = 0.5f;
        /// <summary>
        /// The default curve is flat at zero, so no sideways offset is added unless it is edited;
        /// sideOffsetScale multiplies the curve value.
        /// </summary>
        public AnimationCurve sideOffsetCurve = AnimationCurve.Linear(0, 0, 1, 0);
        public float sideOffsetScale = 60f;

        protected override void Start()
        {
            base.Start();
            selfUser = SNSManager.instance.selfUser;
            // "N0" gives whole numbers with group separators, for example 12345 as "12,345" in an
            // English culture.
            labelSelfRank.text = selfRank.ToString("N0");
            labelSelfName.text = selfUser.name;
            labelSelfScore.text = selfUser[PSADataManager.instance.gameData.keyMaxScore].number.ToString("N0");
            UIManager.instance.LoadTexture(selfUser.pictureURL, textureSelf);
            labelOtherRank.text = otherRank.ToString("N0");
            labelOtherName.text = otherUser.name;
            labelOtherScore.text = otherUser[PSADataManager.instance.gameData.keyMaxScore].number.ToString("N0");
            UIManager.instance.LoadTexture(otherUser.pictureURL, textureOther);
            // The localized text receives the already formatted score string, not the raw number.
            labelText.text = string.Format(LocalizationManager.instance.Get("Dialog/Boast/Content"), labelSelfScore.text);
            StartCoroutine(ProcessChange());
        }
        IEnumerator ProcessChange()
        {
            changeRanking.SetActive(true);
            selectBoast.SetActive(false);

            // Captured before moving so that each panel tweens to the other's starting place.
            Vector3 selfPosition = objectSelf.localPosition;
            Vector3 otherPosition = objectOther.localPosition;
            yield return new WaitForSeconds(boastStartDelay);
            iTween.MoveTo(objectSelf.gameObject, iTween.Hash(
                "position", otherPosition,
                "islocal", true,
                "easeType", easeType.ToString(),
                "time", moveDuration));
            iTween.MoveTo(objectOther.gameObject, iTween.Hash(
                "position", selfPosition,
                "islocal", true,
                "easeType", easeType.ToString(),
                "time", moveDuration));
            // One frame passes before the manual offsets begin.
            yield return null;

            float elapsed = 0f;
            float alpha = 0f;
            // alpha is elapsed time over moveDuration, clamped to 0..1. Each frame pushes self
            // left and other right by curve(alpha) × sideOffsetScale. With moveDuration 1 and
            // curve value 0.1 at alpha 0.5, that is 6 units each way for that frame.
            while (alpha < 1)
            {
                yield return null;
                elapsed += Time.deltaTime;
                alpha = Mathf.Clamp01(elapsed / moveDuration);
                float offsetX = sideOffsetCurve.Evaluate(alpha);
                objectSelf.localPosition += Vector3.left * offsetX * sideOffsetScale;
                objectOther.localPosition += Vector3.right * offsetX * sideOffsetScale;
            }

            // The swapped result stays visible for boastEndDelay before the views change.
            yield return new WaitForSeconds(boastEndDelay);

            changeRanking.SetActive(false);
            selectBoast.SetActive(true);
        }

        public void OnClickClose()
        {
            // Both buttons only close the dialog.
            CloseDialog();
        }

        public void OnClickSend()
        {
            CloseDialog();
        }

    }
}
