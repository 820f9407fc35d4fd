/*
 * At Awake, scatters nTrees random templates across the x extent of the child sprites, at least
 * minSpacing apart, standing each on Ground found by a downward raycast, with random height and
 * mirroring.
 */
using UnityEngine;
using System;

public class TreeGenerator : MonoBehaviour {
	
	private static System.Random gen;

	public int nTrees = 0;
	public Transform[] treeTemplates;
	public int zDepth;
	public Vector2 heightRange;
	public float minSpacing;
	public float verticalOffset;

	void Awake () {
		if (gen == null) {
			gen = new System.Random();
		}

		SpriteRenderer[] background = gameObject.GetComponentsInChildren<SpriteRenderer>();

		// Any real bound replaces these; with no child sprites they stay and bgWidth is -2e9.
		float bgWorldMinX = 1e9f;
		float bgWorldMaxX = -1e9f;
		float bgWorldMinY = 1e9f;
		float bgWorldMaxY = -1e9f;

		foreach (SpriteRenderer bg in background) {
			bgWorldMinX = Math.Min(bgWorldMinX, bg.bounds.min.x);
			bgWorldMaxX = Math.Max(bgWorldMaxX, bg.bounds.max.x);
			bgWorldMinY = Math.Min(bgWorldMinY, bg.bounds.min.y);
			bgWorldMaxY = Math.Max(bgWorldMaxY, bg.bounds.max.y);
		}
		// Used when a raycast hits nothing: it keeps the previous tree's hit y, and is 5 only
		// before any hit.
		float groundY = 5; // DEFAULT
		float bgWidth = bgWorldMaxX - bgWorldMinX;

		System.Collections.Generic.List<Transform> placedTrees = new System.Collections.Generic.List<Transform> ();

		for (int i = 0; i < nTrees; i++) {
			float rand_x = 0;
			int count = 0;
			bool dist_satisfied = false;
			while(!dist_satisfied) {
				count++;
				// After 100 rejected positions the method returns, keeping the trees placed so far
				// and skipping the rest.
				if (count > 100) {
					return;
				}
				rand_x = bgWorldMinX + bgWidth * (float) gen.NextDouble();
				dist_satisfied = true;

				foreach(Transform placedTree in placedTrees) {
					if(Math.Abs(placedTree.position.x - rand_x) < minSpacing) {
						dist_satisfied = false;
						break;
					}
				}
			}
			int groundLayerMask = 1 << LayerMask.NameToLayer("Ground");
			
			// Starts one unit above the background's top and casts straight down, hitting only the
			// Ground layer.
			RaycastHit2D hitInfo = Physics2D.Raycast(new Vector2(rand_x, bgWorldMaxY + 1), new Vector2(0, -1), Mathf.Infinity, groundLayerMask);
			if(hitInfo.collider != null) {
				groundY = hitInfo.point.y;
			}

			Transform tree = treeTemplates[gen.Next(treeTemplates.Length)];
			
			SpriteRenderer spriteRenderer = tree.gameObject.GetComponentsInChildren<SpriteRenderer>(true)[0];
			
			Bounds bounds = spriteRenderer.bounds;
			
			// Height is uniform in heightRange; with template y scale 1, sprite 4 tall and height
			// 6, treeScale is 1.5.
			float treeHeight = (float) gen.NextDouble() * (heightRange.y - heightRange.x) + heightRange.x;
			// original height / original height, times what we want the final height to be, is the desired scalar to apply
			float treeScale = tree.localScale.y * (treeHeight / bounds.size.y);

			// scaling occurs about the center, so lift the tree by half its height above the ground
			float y = groundY + treeHeight / 2 + verticalOffset;
			Transform newTree = (Transform) Instantiate(tree, new Vector3(rand_x, y, zDepth), Quaternion.identity);
			// A random sign on x mirrors about half the trees; y and z use the same scale.
			newTree.localScale = new Vector3(gen.Next(2) == 0? treeScale : -treeScale, treeScale, treeScale);

			placedTrees.Add(newTree);
			
		}
	}
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
}
