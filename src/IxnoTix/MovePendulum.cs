/*
 * Swings the object's z rotation smoothly between +angle and -angle, starting at -angle, with a
 * period of 2π/speed seconds (about 4.2 at 1.5).
 */
using UnityEngine;
namespace IxnoTix
{
	public class MovePendulum : MonoBehaviour {

		public float speed = 1.5f;
		public float angle = 20;
		public  bool forward;


		private float startTime;
		private  Quaternion qStart;
		private Quaternion qEnd;



		void Start () {
			qStart = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, angle);
			qEnd = Quaternion.Euler(transform.eulerAngles.x, transform.eulerAngles.y, -angle);
		}
		

		void Update () {

			startTime += Time.deltaTime;
			transform.rotation = Quaternion.Lerp(qStart, qEnd, (Mathf.Sin((startTime * speed)+(Mathf.PI/2)) + 1)/2);

		}
	}

}
