/*
 * Activates the panel, unlights every point, then lights the first num; Hide deactivates the
 * panel.
 */
using UnityEngine;

public class ResMineUI : MonoBehaviour
{

	public GameObject[] points;

	public void Show(int num)
	{
		gameObject.SetActive(true);
		for (int i = 0; i < points.Length; i++) {
			if(points[i].activeInHierarchy)
			{
				points[i].SetActive(false);
			}
		}
		// num must not exceed points.Length; zero or less lights none.
		for (int i = 0; i < num; i++) {
			points[i].SetActive(true);

		}

	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}
}
