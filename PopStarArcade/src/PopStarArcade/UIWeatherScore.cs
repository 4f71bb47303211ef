/*
 * Animates a floating "+score" label from a world position to a target, then returns the object to
 * the shared cache and adds the score to the total. Play activates the object and starts
 * ProcessPlay. ProcessPlay shows the label at full size, grows it from half scale while moving it,
 * and fades it out over the last fadeDuration seconds. Only after the fade does it play the sound
 * and add the score to GameFXManager's weatherScore.
 */
using UnityEngine;
using NorneFen;
using NorneFen.FX;
using System.Collections;

namespace PopStarArcade
{
	public class UIWeatherScore : MonoBehaviour
	{
		/// <summary>
		/// Shared across all labels; each run increments it at the start and decrements it only
		/// after its score has been added.
		/// </summary>
		public static int playingInstances;
		
		public iTween.EaseType easeType = iTween.EaseType.linear;

		public UILabel labelScore;
		public Transform target;

		public AudioClip audioScore;
		public float scoreVolume =0.7f;

		public float moveDuration = 1f;
		public float fadeDuration = 0.2f;

		Transform mTransform;

		void Awake()
		{
			if(!labelScore) {labelScore = GetComponent<UILabel>();}
			mTransform = transform;
		}
				
		public void Play(Vector3 position, int score)
		{
	 		gameObject.SetActive(true);

			StartCoroutine(ProcessPlay(position, score));
		}

		IEnumerator ProcessPlay(Vector3 position, int score)
		{
			playingInstances++;
			gameObject.SetActive(true);

			mTransform.position = position;
			mTransform.localScale = new Vector3(1f, 1f, 1f);
			labelScore.text = "+" + score.ToString();
			labelScore.color = Color.white;

			iTween.ScaleFrom(gameObject, iTween.Hash("scale", new Vector3(0.5f, 0.5f, 0.5f),
			                                          "time", moveDuration, "islocal", true));

			iTween.MoveTo(gameObject, iTween.Hash("position",target.position, "time", moveDuration, 
			                                      "islocal",false, "easetype",easeType.ToString()));

			// With the defaults of 1 and 0.2, the fade begins 0.8 seconds in, so it ends as the
			// move finishes.
			yield return new WaitForSeconds(moveDuration - fadeDuration);

			TweenColor tweenColor  = TweenColor.Begin(gameObject, fadeDuration, new Color(1f, 1f, 1f, 0f));

			yield return new WaitForSeconds(fadeDuration);

			Destroy(tweenColor);
			ObjectCacheManager.instance.Return(gameObject);


			if(audioScore)
			{
				SoundManager.instance.PlaySound(audioScore, SoundType.FX, scoreVolume);
			}
			GameFXManager.instance.weatherScore += score;

			playingInstances--;
		}
	}
}
