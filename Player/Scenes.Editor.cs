// Unity's part of the road editor: the editor's root and its tools, a cell to draw on, the line templates and the
// objective marker. Objects, names, tags, layers and inspector settings only; the scripts do the rest.
using UnityEngine;

namespace SelbevelPlayer
{
	public static partial class Scenes
	{
		static partial void EditorScenes()
		{
			Scene("road_editor", RoadEditor);
		}

		// The editor's tools find EditorControl as their parent and each other by name. CreateNodes is added before LoadRoadGO:
		// the engine calls Start in the order components were added, and XMLPaths.Start must come before LoadRoad.Start,
		// or it empties the roads just loaded.
		private static void RoadEditor()
		{
			GameObject root = Obj("EditorControlGO", null, typeof(EditorControl));
			Obj("CreateNodes", root, typeof(LineRenderer), typeof(GUIText), typeof(CreatePaths), typeof(XMLPaths),
				typeof(CreateGraphs), typeof(DeletePath), typeof(CheckNodeRoads));
			// Added disabled: Unity holds back a component's Start until it is enabled.
			Add<LoadRoad>(Obj("LoadRoadGO", root)).enabled = false;
			GameObject setObjetives = Obj("SetObjetivesGO", root, typeof(GUIText), typeof(ShowObjetives));
			// Also disabled at load, and waits to be enabled like LoadRoad.
			Add<SetObjetives>(setObjetives).enabled = false;
			// The keys the editor's help lists: F1 the frame rate, F5 rewinds what the mouse is on; the animations held still.
			Obj("DebugTools", null, typeof(StatsFPS), typeof(AnimationRewind), typeof(StopAnimations));

			// The cell: two membrane plates side by side (z from -0.5 to 0.5) and the nucleus in front of them, above the centre.
			GameObject cell = Obj("Cell");
			GameObject membrana = Obj("Membrana", cell);
			Clips(Add<Animation>(membrana), "idle", "mitosis1", "mitosis2", "mitosis3");
			CellPart("M01", membrana, typeof(BoxCollider), new Vector3(-10f, 0f, 0f), new Vector3(20f, 20f, 1f), "Membrana");
			// Each plate is 20 wide at x ±10, so together they span x -20 to 20 and meet at x 0.
			CellPart("M02", membrana, typeof(BoxCollider), new Vector3(10f, 0f, 0f), new Vector3(20f, 20f, 1f), "Membrana");
			// z -1 puts the nucleus's centre in front of the plates' near face at -0.5, on the
			// camera's side.
			CellPart("Nucleo", cell, typeof(SphereCollider), new Vector3(0f, 6f, -1f), new Vector3(3f, 3f, 3f), "Default");

			// Outside the cell, looking at it: the screen's centre points at the origin.
			GameObject cam = MainCamera();
			cam.transform.position = new Vector3(0f, 0f, -30f);
			cam.transform.LookAt(cell.transform);

			// The templates the tools clone or move: the road line, the preview lines, the objective marker (out of sight).
			Obj("Path", null, typeof(LineRenderer));
			Obj("LineRed", null, typeof(LineRenderer));
			Obj("LineBlue", null, typeof(LineRenderer));
			GameObject marker = Obj("NodeObjetive", null, typeof(MeshRenderer), typeof(SphereCollider), typeof(NodeObjetiveId));
			// Parked at y -100, far below the plates' lower edge at y -10, until a tool moves it.
			marker.transform.position = new Vector3(0f, -100f, 0f);
			marker.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);
		}

		/// <summary>
		/// The position is set in world space even under a parent; the scale is local.
		/// </summary>
		private static void CellPart(string name, GameObject parent, System.Type collider, Vector3 position, Vector3 scale, string layer)
		{
			GameObject part = Obj(name, parent, typeof(MeshRenderer), collider);
			part.transform.position = position;
			part.transform.localScale = scale;
			// The layer name must exist in the project; NameToLayer returns -1 otherwise, outside
			// the 0–31 range a layer accepts.
			part.layer = LayerMask.NameToLayer(layer);
		}
	}
}
