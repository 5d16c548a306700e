/*
 * Reshapes a brick mesh at runtime by moving groups of vertices, picked by VerticeSelector index
 * lists, whenever a width, height or depth property is set. Awake gives the brick its own mesh
 * copy and caches its vertices; every setter edits that cached array and writes it back, so the
 * selectors and mesh references must be assigned before Awake. The collider shares the same mesh
 * copy.
 */
using UnityEngine;


public class BrickObsoleted : MonoBehaviour {

	public MeshFilter mf;
	public MeshCollider mc;

	public VerticeSelector slopeStartVerticeSelector;
	public VerticeSelector slopeEndVerticeSelector;
	public VerticeSelector bottomVerticeSelector;
    public VerticeSelector depthVerticeSelector;
    public VerticeSelector widthStartVerticeSelector;
    public VerticeSelector widthEndVerticeSelector;

    public Coin coinPrefab;
    public Spike spikePrefab;



    Vector3[] vertices;
    float m_slopeStartHeight;
    float m_slopeEndHeight;
    float m_bottomHeight;
    float m_depth;
    float m_widthStart = 0.5f;
    float m_widthEnd = 0.5f;

	void OnEnable()
	{
        CoroutineUtility.StartWaitForSecends(this, 0.5f, () =>
        {
            RaycastHit hit;
            if (Physics.Raycast(transform.position + Vector3.up * 99.0f, Vector3.down, out hit, float.PositiveInfinity, 1 << LayerMask.NameToLayer("Environment")))
            {
                int rand = Random.Range(0, 2);

                if (rand == 0)
                {
                }
            }
        });
	}


	void Awake() {

			// Instantiating gives this brick its own mesh, so vertex edits leave the asset and
			// other bricks untouched.
			mf.sharedMesh = Object.Instantiate(mf.sharedMesh);
			vertices = mf.sharedMesh.vertices;
            mc.sharedMesh = mf.sharedMesh;
			// Slope heights are still zero here, so topHeight keeps a rise of zero and sets both
			// start and end to 0.01.
			topHeight = .01f;
			bottomHeight = 0f;
			widthStart = 0.499f;
	}

	public float widthStart{
		get{
			return m_widthStart;
		}
		set {
            // Clamped to at least 0.01; vertices at x exactly 0 stay put, the rest move to plus or
            // minus the width by sign.
            m_widthStart = Mathf.Max(0.01f, value);
			foreach(int index in widthStartVerticeSelector.selectedIndices) {
				if(vertices[index].x<0) vertices[index].x = -m_widthStart;
				if(vertices[index].x>0) vertices[index].x = m_widthStart;
			}
            UpdateMesh();
		}
	}


	public float widthEnd{
		get{
			return m_widthEnd;
		}
		set {
            m_widthEnd = Mathf.Max(0.01f, value);
			foreach(int index in widthEndVerticeSelector.selectedIndices) {
				if(vertices[index].x<0) vertices[index].x = -m_widthEnd;
				if(vertices[index].x>0) vertices[index].x = m_widthEnd;
			}
            UpdateMesh();
		}
	}

	public float slopeStartHeight {
		get {
			return m_slopeStartHeight;
		}
		set {
			foreach(int index in slopeStartVerticeSelector.selectedIndices) {
				vertices[index].y = value;
			}
            UpdateMesh();
			m_slopeStartHeight = value;
		}
	}

	public float slopeEndHeight {
		get {
			return m_slopeEndHeight;
		}
		set {
			m_slopeEndHeight = value;
			foreach(int index in slopeEndVerticeSelector.selectedIndices) {
				vertices[index].y = value;
			}
            UpdateMesh();
		}
	}

	public float bottomHeight {
		get {
			return m_bottomHeight;
		}
		set {
			m_bottomHeight = value;
			foreach(int index in bottomVerticeSelector.selectedIndices) {
				vertices[index].y = value;
			}
            UpdateMesh();
		}
	}

	public float topHeight {
		get {
			return slopeStartHeight;
		}
		set {
			// Keeps the slope's rise: with start 1 and end 1.5, setting 2 gives start 2 and end
			// 2.5.
			float h = slopeEndHeight - slopeStartHeight;
			slopeStartHeight = value;
			slopeEndHeight = value + h;
		}
	}

	public float depth {
		get {
			return m_depth;
		}
		set {
			foreach(int index in depthVerticeSelector.selectedIndices) {
				// Depth is a z offset from -0.5, so depth 1 puts the selected vertices at z 0.5.
				vertices[index].z = value - 0.5f;
			}
			mf.sharedMesh.vertices = vertices;
            mf.sharedMesh.RecalculateBounds();
			m_depth = value;
		}
	}

    void UpdateMesh()
    {
        mf.sharedMesh.vertices = vertices;
        mc.convex = true;
        mf.sharedMesh.RecalculateBounds();
    }
}
