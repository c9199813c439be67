/*
 * When the object starts, it makes its GameObject pop in: the scale is set to zero, then tweened
 * back to full size over one second with an overshooting ease.
 */
using Holoville.HOTween;
using Holoville.HOTween.Core;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Main.src.game
{
	public class PopupFadeIn : MonoBehaviour 
	{
		
        public PopupFadeIn()
        {
           
        }

		private void Start () 
		{

		    transform.localScale = new Vector3(0, 0, 0);

		    HOTween.To(transform, 1f,
		        new TweenParms().Prop("localScale", new Vector3(1, 1, 1)).
		            Ease(EaseType.EaseOutBack));
			
		}

		private void Update () 
		{

		}
	}
}
