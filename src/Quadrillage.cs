/*
 * Builds a flat square grid of line meshes once on Start: horizontal lines under one child object
 * and vertical lines under another, each drawn with gridMat without shadows or probes. Line
 * spacing treats the half-extent as 90 degrees, steps by the stepping fields, and mirrors each
 * offset on both sides of the centre line.
 */
using UnityEngine;
using System.Collections.Generic;

public class Quadrillage : MonoBehaviour
{
	GameObject latitudeLayer;
	GameObject longitudeLayer;

	public Material gridMat;

	/// <summary>
	/// Degrees between horizontal lines. With latitudeR 5 and stepping 15, lines sit at y = 0,
	/// ±0.83, ±1.67, ±2.5, ±3.33 and ±4.17, giving 11 lines.
	/// </summary>
	[SerializeField, Range(5, 45)]
	int _latitudeStepping = 15;

	[SerializeField, Range(5, 45)]
	int _longitudeStepping = 15;

	/// <summary>
	/// Half-extent for horizontal lines: each runs from x = −latitudeR to +latitudeR.
	/// </summary>
	[SerializeField]
	float latitudeR = 5;
	[SerializeField]
	float longitudeR = 5;

	[SerializeField]
	bool _showLatitudeLines = true;

	[SerializeField]
	bool _showLongitudeLines = true;

	void Start()
	{
		DrawGrid();
	}

	void Update()
	{

	}

	void DrawGrid()
	{
		DrawLatitudeLines();
		DrawLongitudeLines();
	}

	void DrawLatitudeLines()
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> indices = new List<int>();
		// Starts at −1 so the pre-increment gives the first vertex index 0, and indices follow
		// vertex order in pairs.
		int index = -1;

		// the equator
		float p = 0;

		// p < 90 leaves out the edge itself, and a stepping that does not divide 90 stops short of
		// it.
		while (p < 90)
		{
			// i takes 1 and then −1 (0 is skipped) to mirror each offset. At p = 0 the break keeps
			// the centre line from being added twice.
			for (int i = 1; i >= -1; i--)
			{
				if (i == 0)
					continue;

				float y = i * p / 90 *latitudeR;

				vertices.Add(new Vector3(-latitudeR, y, 0));
				vertices.Add(new Vector3(latitudeR, y, 0));
				indices.Add(++index);
				indices.Add(++index);

				if (p == 0)
					break;
			}

			p += _latitudeStepping;
		}

		// dispose of previous line mesh
		Transform latitude = transform.Find("LatitudeLines");

		// Removes a child of the same name left from an earlier build, so lines do not stack.
		if (latitude != null)
			DestroyImmediate(latitude.gameObject);

		latitudeLayer = new GameObject("LatitudeLines");
		// HideAndDontSave keeps the generated object out of the hierarchy view and out of saved
		// scenes.
		latitudeLayer.hideFlags = HideFlags.HideAndDontSave;
		latitudeLayer.transform.SetParent(transform, false);
		latitudeLayer.transform.localPosition = Vector3.zero;
		latitudeLayer.transform.localRotation = Quaternion.Euler(Vector3.zero);
		latitudeLayer.layer = gameObject.layer;
		// The toggle is read only at build time; Update does nothing, so later changes take effect
		// only if the grid is rebuilt.
		latitudeLayer.SetActive(_showLatitudeLines);


		var latitudeMesh = new Mesh
		{
			vertices = vertices.ToArray()
		};

		// each line is made of two vertices
		latitudeMesh.SetIndices(indices.ToArray(), MeshTopology.Lines, 0);
		latitudeMesh.RecalculateBounds();
		// The mesh is also flagged so it is not saved with the scene.
		latitudeMesh.hideFlags = HideFlags.HideAndDontSave;
		var latitudeMeshFilter = latitudeLayer.AddComponent<MeshFilter>();
		latitudeMeshFilter.sharedMesh = latitudeMesh;

		var latitudeMeshRenderer = latitudeLayer.AddComponent<MeshRenderer>();

		// We don't need shadows or reflections or probes
		latitudeMeshRenderer.receiveShadows = false;
		latitudeMeshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		latitudeMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		latitudeMeshRenderer.useLightProbes = false;

		latitudeMeshRenderer.sharedMaterial = gridMat;
	}

	/// <summary>
	/// Same construction as DrawLatitudeLines, turned a quarter: vertical lines at x =
	/// ±p/90·longitudeR, each spanning y from −longitudeR to +longitudeR.
	/// </summary>
	void DrawLongitudeLines()
	{
		List<Vector3> vertices = new List<Vector3>();
		List<int> indices = new List<int>();
		int index = -1;

		// degrees longitude difference between each line
		int step = _longitudeStepping;

		// equator
		float p = 0;

		while (p < 90)
		{
			for (int i = 1; i >= -1; i--)
			{

				if (i == 0)
					continue;
				// With longitudeR 5 and stepping 30, lines sit at x = 0, ±1.67 and ±3.33.
				float x = i * p / 90 *longitudeR;

				vertices.Add(new Vector3(x, -longitudeR, 0));
				vertices.Add(new Vector3(x, longitudeR, 0));
				indices.Add(++index);
				indices.Add(++index);

				if (p == 0)
					break;
			}

			p += step;
		}

		// destroy previous line mesh
		Transform longitude = transform.Find("LongitudeLines");

		if (longitude != null)
			DestroyImmediate(longitude.gameObject);

		// assign a game object to hold the wiredrawing
		longitudeLayer = new GameObject("LongitudeLines");
		longitudeLayer.hideFlags = HideFlags.HideAndDontSave;
		longitudeLayer.transform.SetParent(transform, false);
		longitudeLayer.transform.localPosition = Vector3.zero;
		longitudeLayer.transform.localRotation = Quaternion.Euler(Vector3.zero);
		longitudeLayer.layer = gameObject.layer;
		// Same as for the horizontal layer: visibility is fixed when the grid is built.
		longitudeLayer.SetActive(_showLongitudeLines);

		var longitudeMesh = new Mesh
		{
			vertices = vertices.ToArray()
		};

		// each line is made of two vertices
		longitudeMesh.SetIndices(indices.ToArray(), MeshTopology.Lines, 0);
		longitudeMesh.RecalculateBounds();
		longitudeMesh.hideFlags = HideFlags.HideAndDontSave;
		var longitudeMeshFilter = longitudeLayer.AddComponent<MeshFilter>();
		longitudeMeshFilter.sharedMesh = longitudeMesh;

		var longitudeMeshRenderer = longitudeLayer.AddComponent<MeshRenderer>();

		// We don't need shadows or reflections or probes
		longitudeMeshRenderer.receiveShadows = false;
		longitudeMeshRenderer.reflectionProbeUsage = UnityEngine.Rendering.ReflectionProbeUsage.Off;
		longitudeMeshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
		longitudeMeshRenderer.useLightProbes = false;

		longitudeMeshRenderer.sharedMaterial = gridMat;
	}
}
