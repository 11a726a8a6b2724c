/*
 * Lays out stretchable platforms made of a start piece, a middle section and an end piece, using
 * two separate systems. KBasePlatform takes a length through kLength and places its start and end
 * transforms symmetrically around local x 0. It also rescales Scale-type middle sections and
 * resizes box colliders, while Duplicate-type sections grow or shrink a list of mesh copies only
 * when OnChangeInLength is called. KCreatePlatform works the other way round: it sums the lengths
 * of its start, end and grouped pieces, and UpdatePlatform pushes that total back out to every
 * piece. In both systems, copies are centred on the origin by alternating negative and positive
 * placement, and the removal methods keep the source object as the first entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// One middle section of a KBasePlatform, either stretched along local x or filled with copies of
/// its mesh. KBasePlatform reaches it only through SetLength.
/// </summary>
[Serializable]
public class KBaseMiddlePlatform
{
    public Transform kTransform;
    /// <summary>
    /// With None, SetLength leaves the section untouched.
    /// </summary>
    public KEnumPlatformCrationType kTypeOfCreation = KEnumPlatformCrationType.None;
    /// <summary>
    /// Scale mode sets local x scale to kFactor × length. Duplicate mode subtracts kFactor from the
    /// length before counting copies.
    /// </summary>
    public float kFactor = 1;

    /// <summary>
    /// Picks which scaled mesh extent sets the copy spacing; any string other than "y" or "z" means
    /// x. Copies are still placed along local x.
    /// </summary>
    public string kAxis = "x";
    /// <summary>
    /// When set, kOffset replaces the mesh bounds centre as the layout origin and gives its y and z
    /// to every copy; otherwise copies get y and z of 0.
    /// </summary>
    public bool kOverrideOffset;
    public Vector3 kOffset = Vector3.zero;
    /// <summary>
    /// Extra gap added between neighbouring copies, on top of the mesh width.
    /// </summary>
    public float kSpanOfDulicate = 0;

    /// <summary>
    /// MeshFilter of kTransform, looked up on the first Duplicate call and then reused both for
    /// spacing and as the mesh shared by new copies.
    /// </summary>
    private MeshFilter kDuplicateMesh = null;
    /// <summary>
    /// Index 0 is kTransform's own object, added on the first Duplicate call; later entries are
    /// generated copies.
    /// </summary>
    public List<GameObject> kDuplicatePlaftormList = new List<GameObject>();

    private static Dictionary<string, int> km;

    /// <summary>
    /// Only x changes, so the y and z scale stay as authored.
    /// </summary>
    void Scale(float length)
    {
        if (kTransform != null)
        {
            Vector3 _nKScale = kTransform.localScale;
            _nKScale.x = kFactor * length;
            kTransform.localScale = _nKScale;
        }
    }

    /// <summary>
    /// Turns a length into a target piece count that includes kTransform itself, then either adds
    /// up to that count or trims down to it. Without a MeshFilter or mesh, nothing happens.
    /// </summary>
    void Duplicate(float length, bool adding)
    {
        
        if (kTransform != null)
        {
            if(kDuplicatePlaftormList.Count == 0)
            {
                kDuplicatePlaftormList.Add(kTransform.gameObject);
            }

            if (kDuplicateMesh == null)
            {
                kDuplicateMesh = kTransform.GetComponent<MeshFilter>();
            }

            if (kDuplicateMesh != null && kDuplicateMesh.sharedMesh != null)
            {
                // Piece width is the mesh bounds size times the local scale, so scaling the source
                // also widens the spacing.
                Vector3 t = Vector3.Scale(kDuplicateMesh.sharedMesh.bounds.size, kTransform.localScale);
                float distance = GetSizeByAxis(kAxis, t);
                if (distance >= 0)
                {
                    // The first kFactor units of length belong to the source, and any shorter
                    // length counts as 0.
                    float f_length = length - kFactor;
                    f_length = f_length > 0 ? f_length : 0;
                    // Rounding to one decimal before the int cast lets a ratio within 0.05 of the
                    // next whole number reach it. Length 5, kFactor 1 and width 2 give 4 / 2 = 2
                    // pieces; a ratio of 2.96 gives 3, and 2.94 gives 2.
                    int clone = (int)(Mathf.Round(f_length / distance * 10f) / 10f);

                    // Adding creates clone minus the current count, or nothing when that is not
                    // positive. Removing deletes entries at index clone and above but keeps the
                    // source. Both paths realign afterwards.
                    if(adding)
                        AddObject(clone - kDuplicatePlaftormList.Count);
                    else
                        RemoveObject(clone);
                }
            }
        }
    }

	float GetSizeByAxis(string axis, Vector3 size)
	{
		switch(axis)
		{
		case "x":
			return size.x;
		case "y":
			return size.y;
		case "z":
			return size.z;
		default:
			return size.x;
		}
	}

    /// <summary>
    /// Each copy is a new empty GameObject given the source's name, parent, local transform, shared
    /// mesh and the source renderer's shared material. No other components of the source are
    /// copied.
    /// </summary>
    void AddObject(int clone)
    {
        if(clone > 0)
        {
            for (int i = 0; i < clone; i++)
            {
                GameObject m_go = new GameObject();
                if (m_go != null)
                {
                    m_go.name = kTransform.name;
                    m_go.transform.parent = kTransform.parent;
                    m_go.transform.localPosition = kTransform.localPosition;
                    m_go.transform.localRotation = kTransform.localRotation;
                    m_go.transform.localScale = kTransform.localScale;
                    MeshFilter m_meshf = m_go.AddComponent<MeshFilter>();
                    if (m_meshf != null && kDuplicateMesh.sharedMesh != null)
                    {
                        m_meshf.sharedMesh = kDuplicateMesh.sharedMesh;
                    }

                    MeshRenderer m_meshR = m_go.AddComponent<MeshRenderer>();
                    if(m_meshR != null)
                    {
                        MeshRenderer m_srcR = kTransform.GetComponent<MeshRenderer>();
                        if(m_srcR != null)
                        {
                            m_meshR.sharedMaterial = m_srcR.sharedMaterial;
                        }
                    }
                    kDuplicatePlaftormList.Add(m_go);
                }
            }
        }

        // Runs even when nothing was added, so changed offset or spacing settings still take
        // effect.
        AlignObjects();
    }

    /// <summary>
    /// Centres all pieces on the layout origin along local x, rounded to two decimals. An even
    /// count starts half a width out and places pairs at minus then plus, stepping out by width
    /// plus kSpanOfDulicate after each pair: four pieces of width 2 land at −1, 1, −3, 3. An odd
    /// count puts the first piece on the origin and then pairs outward: three pieces give 0, −2, 2.
    /// </summary>
    void AlignObjects()
    {
        if (kDuplicateMesh != null && kDuplicateMesh.sharedMesh != null)
        {
            // Origin x comes from kOffset when overriding, otherwise from the mesh bounds centre.
            Vector3 _mOffset = kOverrideOffset ? kOffset : kDuplicateMesh.sharedMesh.bounds.center;
            Vector3 t = Vector3.Scale(kDuplicateMesh.sharedMesh.bounds.size, kTransform.localScale);
            float distance = GetSizeByAxis(kAxis, t);
            if (distance >= 0)
            {
                bool resize = kDuplicatePlaftormList.Count % 2 == 0 ? true : false;
                float currentHalfDistance = resize ? distance / 2 : 0;
                float sign = -1;
                Vector3 position = kOverrideOffset ? _mOffset : Vector3.zero;
                int numberSign = 0;
                bool numberSignState = resize;
                for (int i = 0; i < kDuplicatePlaftormList.Count; i++)
                {
                    if (numberSignState)
                    {
                        if (kDuplicatePlaftormList[i] != null)
                        {
                            Transform m_trans = kDuplicatePlaftormList[i].transform;
                            if (m_trans != null)
                            {
                                position.x = (float)Math.Round(sign * currentHalfDistance + _mOffset.x, 2);
                                m_trans.localPosition = position;
                                sign *= -1;
                                numberSign++;
                                if (numberSign % 2 == 0)
                                {
                                    // Steps outward only after both sides of a pair are placed.
                                    currentHalfDistance += distance + kSpanOfDulicate;
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached only for the first piece of an odd count. The sign is not
                        // flipped here, so the next piece goes to the negative side.
                        Transform m_trans = kDuplicatePlaftormList[i].transform;
                        if (m_trans != null)
                        {
                            position.x = (float)Math.Round(sign * currentHalfDistance + _mOffset.x, 2);
                            m_trans.localPosition = position;
                            numberSignState = true;
                            currentHalfDistance = distance + kSpanOfDulicate;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Walks backwards so RemoveAt does not shift entries still to be visited. Index 0 is skipped,
    /// and null entries stay in the list.
    /// </summary>
    void RemoveObject(int start)
    {
        for(int i = kDuplicatePlaftormList.Count - 1; i >= start; i--)
        {
            if (i > 0)
            {
                GameObject m_clone = kDuplicatePlaftormList[i];
                if (m_clone != null)
                {
                    GameObject.DestroyImmediate(m_clone);
                    m_clone = null;
                    kDuplicatePlaftormList.RemoveAt(i);
                }
            }
        }

        AlignObjects();
    }

    //Call from the platform, to re-align middle part or adjust the size of the middle part
    public void SetLength(float length, bool added = true)
    {
        // Any type other than Scale or Duplicate does nothing, and the added flag matters only for
        // Duplicate.
        switch (kTypeOfCreation)
        {
            case KEnumPlatformCrationType.Scale:
                Scale(length);
                break;
            case KEnumPlatformCrationType.Duplicate:
                if(added)
                    Duplicate(length, true);
                else
                    Duplicate(length, false);
                break;
        }
    }
}

/// <summary>
/// Root component of the length-driven platform. Setting kLength lays out the ends, Scale sections
/// and colliders; OnChangeInLength must then be called to refresh Duplicate sections.
/// </summary>
public class KBasePlatform : MonoBehaviour 
{
    public Transform kStartTransform;
    public Transform kEndTransform;
    public KBaseMiddlePlatform[] kMidPlatforms;
    public Collider[] kCollidersOfThePlatform;
	/// <summary>
	/// Extra distance beyond half the length at which the start and end pieces sit.
	/// </summary>
	public float kOffsetFromMidTransform = 0.275f;
    /// <summary>
    /// Multiplies the start and end positions and the collider size, but not the length passed to
    /// Scale sections.
    /// </summary>
    public float kSomeLengthMultiplier = 1;

    /// <summary>
    /// Backing value for kLength, serialized but hidden so that it is edited only through the
    /// property.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    private float kLenghOfTheOfThePlatform = 1;

	public float kLength
    {
        get { return kLenghOfTheOfThePlatform; }
        set
        {
            // Zero and negative lengths are ignored, which keeps the previous length and layout.
            if (value <= 0)
                return;
            kLenghOfTheOfThePlatform = value;
            SetLength(kLenghOfTheOfThePlatform);
        }
    }

    protected virtual void SetLength(float length)
    {
        if (length <= 0)
            return;

        if (kStartTransform != null)
        {
            Vector3 _nKPos = kStartTransform.localPosition;
			// Start and end mirror each other around local x 0: length 4, offset 0.275 and
			// multiplier 1 put start at −2.275 and end at 2.275. Their y and z are kept.
			_nKPos.x = -(length / 2 + kOffsetFromMidTransform) * kSomeLengthMultiplier;
            kStartTransform.localPosition = _nKPos;
        }

        if (kEndTransform != null)
        {
            Vector3 _nKPos = kEndTransform.localPosition;
			_nKPos.x = (length / 2 + kOffsetFromMidTransform) * kSomeLengthMultiplier;
            kEndTransform.localPosition = _nKPos;
        }

        // Only Scale sections react here; Duplicate sections wait for OnChangeInLength.
        for (int i = 0; i < kMidPlatforms.Length; i++)
        {
            if (kMidPlatforms[i].kTypeOfCreation == KEnumPlatformCrationType.Scale)
            {
                OnMidPlatformChanged(kMidPlatforms[i], length);
            }
        }

        // Every listed collider gets the multiplied length, so multiplier 2 and length 4 make a
        // box collider 8 wide on x.
        for (int i = 0; i < kCollidersOfThePlatform.Length; i++)
        {
            OnPlatformColliderChange(kCollidersOfThePlatform[i], length * kSomeLengthMultiplier);
        }
    }

    /// <summary>
    /// The sign of the change decides the direction: a positive change adds pieces up to the
    /// computed count, and a negative one trims to it.
    /// </summary>
    public void OnChangeInLength(float length)
    {
        for (int i = 0; i < kMidPlatforms.Length; i++)
        {
            KBaseMiddlePlatform platform = kMidPlatforms[i];
            if (platform != null && platform.kTypeOfCreation == KEnumPlatformCrationType.Duplicate)
            {
                // Mathf.Sign returns 1 for zero, so a zero change is treated as growth.
                bool added = Mathf.Sign(length) == 1 ? true : false;
                if(added)
                {
                    // The piece count comes from the stored kLength, not from the argument, so set
                    // kLength before calling this.
                    platform.SetLength(kLength);
                }
                else
                {
                    platform.SetLength(kLength, false);
                }
            }
        }
    }

    /// <summary>
    /// Overridable hook for each Scale section; the base version passes the unmultiplied length.
    /// </summary>
    protected virtual void OnMidPlatformChanged(KBaseMiddlePlatform platform, float length)
    {
        if (platform != null)
        {
            platform.SetLength(length);
        }
    }

    /// <summary>
    /// Only a BoxCollider is resized, and only on x; its y and z, and any other collider type, are
    /// left alone.
    /// </summary>
    protected virtual void OnPlatformColliderChange(Collider collider, float length)
    {
        BoxCollider m_box = collider as BoxCollider;
        if(m_box != null)
        {
            m_box.size = new Vector3(length, m_box.size.y, m_box.size.z);
        }
    }
}

/// <summary>
/// Settings and placement for one piece of a KCreatePlatform. kOffset is its base local position,
/// kBaseAxis is the axis it is measured and moved along, and kFloatPrecision is the number of
/// decimals used when rounding.
/// </summary>
[Serializable]
public class KCreatePlatformInfo
{
    public KEnumCreatePlaformAxis kBaseAxis;
    public Transform kTransform;
    public bool kUseCustomSize;
    public Vector3 kOffset = Vector3.zero;
    public Vector3 kSize = Vector3.one;
    public int kFloatPrecision = 2;

    /// <summary>
    /// Destroys the piece's object immediately and clears the reference, so later calls see no
    /// transform.
    /// </summary>
    public void Destroy()
    {
        if(kTransform != null)
        {
            GameObject.DestroyImmediate(kTransform.gameObject);
            kTransform = null;
        }
    }

    /// <summary>
    /// Copies settings only. kTransform stays null for the caller to fill in, and the copy is
    /// always of the base type.
    /// </summary>
    public virtual KCreatePlatformInfo Clone()
    {
        return new KCreatePlatformInfo()
        {
            kBaseAxis = kBaseAxis,
            kSize = kSize,
            kOffset = kOffset,
            kUseCustomSize = kUseCustomSize,
            kFloatPrecision = kFloatPrecision,
        };
    }

    public virtual void SetLength(Vector3 size)
    {
    }

    /// <summary>
    /// Returns the extent along kBaseAxis, taken from kSize or from the mesh bounds and multiplied
    /// by the local scale. A zero extent counts as 1 and a negative one as its absolute value. With
    /// no transform, or no mesh when kSize is unused, the result is 0; an axis outside X, Y and Z
    /// measures as 1.
    /// </summary>
    public virtual float GetLength()
    {
        if (kTransform != null)
        {
            if(kUseCustomSize)
            {
                float length = GetSize(Vector3.Scale(kSize, kTransform.localScale), kBaseAxis);
                return length == 0 ? 1 : Mathf.Abs(length);
            }
            else
            {
                MeshFilter meshFilter = kTransform.GetComponent<MeshFilter>();
                if(meshFilter != null && meshFilter.sharedMesh != null)
                {
                    Mesh mesh = meshFilter.sharedMesh;
                    if(mesh != null)
                    {
                        float length = GetSize(Vector3.Scale(mesh.bounds.size, kTransform.localScale), kBaseAxis);
                        return length == 0 ? 1 : Mathf.Abs(length);
                    }
                }
            }
        }
        return 0;
    }

    public virtual float GetOffset()
    {
        switch (kBaseAxis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    return kOffset.x;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    return kOffset.y;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    return kOffset.z;
                }
        }
        return 0;
    }

    protected virtual float GetSize(Vector3 size, KEnumCreatePlaformAxis axis)
    {
        switch (axis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    return size.x;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    return size.y;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    return size.z;
                }
        }
        return 1;
    }

    /// <summary>
    /// Base pieces move rather than resize. KCreatePlatform passes −total for the start and +total
    /// for the end.
    /// </summary>
    public virtual void UpdatePlatform(float length)
    {
        SetPosition(kBaseAxis, length);
    }

    /// <summary>
    /// Both public SetPosition overloads rebuild the position from kOffset, which discards any
    /// earlier SetDepth shift.
    /// </summary>
    public virtual void SetPosition(float pos)
    {
        Vector3 m_pos = kOffset;
        switch (kBaseAxis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    m_pos.x += pos;
                    break;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    m_pos.y += pos;
                    break;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    m_pos.z += pos;
                    break;
                }
        }

        if (kTransform != null)
        {
            kTransform.localPosition = m_pos;
        }
    }

    /// <summary>
    /// Adds to the current z rather than setting it, so repeated calls accumulate unless
    /// SetPosition runs first.
    /// </summary>
    public virtual void SetDepth(float depth)
    {
        if (kTransform != null)
        {
            Vector3 _pos = kTransform.localPosition;
            _pos.z += depth;
            kTransform.localPosition = _pos;
        }
    }

    public virtual void SetPosition(float pos, KEnumCreatePlaformAxis axis)
    {
        Vector3 m_pos = kOffset;
        switch (axis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    m_pos.x += pos;
                    break;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    m_pos.y += pos;
                    break;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    m_pos.z += pos;
                    break;
                }
        }

        if (kTransform != null)
        {
            kTransform.localPosition = m_pos;
        }
    }

    /// <summary>
    /// Moves the piece by half of length from kOffset, rounded to kFloatPrecision. Length 6 on X
    /// with precision 2 and offset (0.5, 0, 0) gives x 3.5; length −6 gives −2.5.
    /// </summary>
    protected virtual void SetPosition(KEnumCreatePlaformAxis axis, float length)
    {
        Vector3 m_pos = kOffset;
        switch (axis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    m_pos.x += (float)Math.Round(length / 2, kFloatPrecision);
                    break;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    m_pos.y += (float)Math.Round(length / 2, kFloatPrecision);
                    break;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    m_pos.z += (float)Math.Round(length / 2, kFloatPrecision);
                    break;
                }
        }

        if (kTransform != null)
        {
            kTransform.localPosition = m_pos;
        }
    }

    protected virtual float GetPosition(Vector3 position, KEnumCreatePlaformAxis axis)
    {
        switch (axis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    return position.x;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    return position.y;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    return position.z;
                }
        }

        return position.x;
    }
}

/// <summary>
/// A piece that stretches, rather than moves, when KCreatePlatform updates.
/// </summary>
[Serializable]
public class KCreatePlatformScaleInfo : KCreatePlatformInfo
{
    /// <summary>
    /// Chooses whether KCreatePlatform stretches this piece to the combined length of the groups or
    /// to the full length including start and end.
    /// </summary>
    public bool kLengthMatchMiddlePlatform;

    public override void UpdatePlatform(float length)
    {
        SetLength(length);
    }

    /// <summary>
    /// Sets the kBaseAxis scale to length times the matching kSize component and keeps the other
    /// two: length 4 with kSize.x 0.5 gives an x scale of 2.
    /// </summary>
    public virtual void SetLength(float length)
    {
        if (kTransform != null)
        {
            Vector3 m_scale = kTransform.localScale;
            switch (kBaseAxis)
            {
                case KEnumCreatePlaformAxis.X:
                    {
                        m_scale.x = length * kSize.x;
                        break;
                    }
                case KEnumCreatePlaformAxis.Y:
                    {
                        m_scale.y = length * kSize.y;
                        break;
                    }
                case KEnumCreatePlaformAxis.Z:
                    {
                        m_scale.z = length * kSize.z;
                        break;
                    }
            }
            kTransform.localScale = m_scale;
        }
    }
}

/// <summary>
/// A piece that resizes a box collider on its transform to the given length.
/// </summary>
[Serializable]
public class KCreatePlatformColliderInfo : KCreatePlatformInfo
{
    protected Collider kCollider;

    public override void UpdatePlatform(float length)
    {
        SetLength(length);
    }

    public virtual void SetLength(float length)
    {
        // The collider is looked up once and then cached. A collider that is not a box is cached
        // but left unchanged.
        if (kCollider == null)
        {
            kCollider = kTransform.GetComponent<Collider>();
        }
        if (kCollider != null)
        {
            BoxCollider m_box = kCollider as BoxCollider;
            if (m_box != null)
            {
                Vector3 _size = m_box.size;
                switch (kBaseAxis)
                {
                    case KEnumCreatePlaformAxis.X:
                        {
                            _size.x = length;
                            break;
                        }
                    case KEnumCreatePlaformAxis.Y:
                        {
                            _size.y = length;
                            break;
                        }
                    case KEnumCreatePlaformAxis.Z:
                        {
                            _size.z = length;
                            break;
                        }
                }
                m_box.size = _size;
            }
        }
    }
}

/// <summary>
/// A run of copies of one template piece, laid out symmetrically about the local origin along the
/// template's axis.
/// </summary>
[Serializable]
public class KCreatePlatformGroup
{
    /// <summary>
    /// The template piece; after the first Add it is also entry 0 of the copy list.
    /// </summary>
    public KCreatePlatformInfo kPlatform;
    public Vector3 kTransformOffset = Vector3.zero;
    public Vector3 kInBetweenDistance = Vector3.zero;

    #region DoNotModified

    /// <summary>
    /// Serialized so that spawned copies survive saving. Index 0 is the template itself.
    /// </summary>
    [SerializeField]
    [HideInInspector]
    protected List<KCreatePlatformInfo> kDulicatePlatforms = new List<KCreatePlatformInfo>();

    #endregion

    #region Base Methods

    public virtual void UpdatePlatform()
    {
        OnAlignPlatform();
    }

    /// <summary>
    /// Clones the template's settings and instantiates its object under the same parent with the
    /// same local position, rotation and scale. Returns null without a template transform.
    /// </summary>
    protected virtual KCreatePlatformInfo CreatePlatform()
    {
        if(kPlatform != null && kPlatform.kTransform != null)
        {
            KCreatePlatformInfo present = kPlatform.Clone();
            GameObject temp = GameObject.Instantiate(kPlatform.kTransform.gameObject) as GameObject;
            if (temp != null)
            {
                temp.name = kPlatform.kTransform.name;
                present.kTransform = temp.transform;
                temp.transform.parent = kPlatform.kTransform.parent;
                temp.transform.localPosition = kPlatform.kTransform.localPosition;
                temp.transform.localRotation = kPlatform.kTransform.localRotation;
                temp.transform.localScale = kPlatform.kTransform.localScale;
            }

            return present;
        }
        return null;
    }

    public virtual void Add()
    {
        // The first Add only registers the template, so one Add gives one piece and the second Add
        // creates the first real copy.
        if(kDulicatePlatforms.Count == 0)
        {
            kDulicatePlatforms.Add(kPlatform);
        }
        else
        {
            KCreatePlatformInfo platform = CreatePlatform();
            if(platform != null)
            {
                kDulicatePlatforms.Add(platform);
            }
        }
        
        OnAlignPlatform();
    }

    public virtual void Remove()
    {
        int index = kDulicatePlatforms.Count - 1;
        // Index 0 is the template, so a group never shrinks below one piece.
        if(index > 0)
        {
            KCreatePlatformInfo platform = kDulicatePlatforms[index];
            if(platform != null)
            {
                platform.Destroy();
                kDulicatePlatforms.Remove(platform);
                platform = null;
            }
        }
        OnAlignPlatform();
    }

    /// <summary>
    /// Every entry counts as the template's length plus the gap: three entries of length 2 with gap
    /// 0.5 give 7.5. An empty list gives 0.
    /// </summary>
    public float GetLength()
    {
        float amount = 0;
        for (int i = 0; i < kDulicatePlatforms.Count; i++)
        {
            amount += kPlatform.GetLength() + GetInBetween(kPlatform.kBaseAxis);
        }

        return amount;
    }

    /// <summary>
    /// Uses the same symmetric pattern as KBaseMiddlePlatform, stepping by template length plus
    /// gap. Two pieces of length 2 land at −1 and 1; three with gap 0.5 land at 0, −2.5 and 2.5.
    /// Positions are rounded to the template's precision.
    /// </summary>
    protected virtual void OnAlignPlatform()
    {
        if(kPlatform != null && kPlatform.kTransform != null)
        {
            bool resize = kDulicatePlatforms.Count % 2 == 0 ? true : false;
            float currentHalfDistance = resize ? kPlatform.GetLength() / 2 : 0;
            float sign = -1;
            bool numberSignState = resize;
            int numberSign = 0;

            for (int i = 0; i < kDulicatePlatforms.Count; i++)
            {
                // Index 0 is read from kPlatform, which matches the entry the first Add stored.
                var platform = i == 0 ? kPlatform : kDulicatePlatforms[i];
                if(platform != null)
                {
                    if (numberSignState)
                    {
                        platform.SetPosition((float)Math.Round(sign * currentHalfDistance, kPlatform.kFloatPrecision), kPlatform.kBaseAxis);
                        sign *= -1;
                        numberSign++;
                        if (numberSign % 2 == 0)
                        {
                            currentHalfDistance += kPlatform.GetLength() + GetInBetween(platform.kBaseAxis);
                        }
                    }
                    else
                    {
                        platform.SetPosition((float)Math.Round(sign * currentHalfDistance, kPlatform.kFloatPrecision), kPlatform.kBaseAxis);
                        // The first piece of an odd count sits at the origin, and the sign stays
                        // negative for the next piece.
                        currentHalfDistance = kPlatform.GetLength() + GetInBetween(platform.kBaseAxis);
                        numberSignState = true;
                    }
                }
            }
        }

        // After positioning, each piece's z is pushed by 0.01, 0.015 or 0.02 in turn, so
        // neighbours differ in depth. Because SetPosition has just reset z from kOffset, the shift
        // does not pile up across realignments.
        int depthFactro = 0;
        float[] depths = new float[3] { 0.01f, 0.015f, 0.02f };
        for (int i = 0; i < kDulicatePlatforms.Count; i++)
        {
            var platform = i == 0 ? kPlatform : kDulicatePlatforms[i];
            if (platform != null)
            {
                platform.SetDepth(depths[depthFactro]);
            }

            depthFactro++;
            if(depthFactro >= depths.Length)
            {
                depthFactro = 0;
            }
        }
    }

    public virtual float GetInBetween(KEnumCreatePlaformAxis axis)
    {
        switch (axis)
        {
            case KEnumCreatePlaformAxis.X:
                {
                    return kInBetweenDistance.x;
                }
            case KEnumCreatePlaformAxis.Y:
                {
                    return kInBetweenDistance.y;
                }
            case KEnumCreatePlaformAxis.Z:
                {
                    return kInBetweenDistance.z;
                }
        }
        return kInBetweenDistance.x;
    }

    #endregion
}

/// <summary>
/// Root component that builds a platform from a start piece, grouped middle pieces, scale pieces
/// and collider pieces. Add or Remove changes the middle count; UpdatePlatform reapplies the layout
/// after settings change.
/// </summary>
public class KCreatePlatform : MonoBehaviour
{
    public KCreatePlatformInfo kStartPlatform;
    public KCreatePlatformInfo kEndPlatform;
    /// <summary>
    /// Added to the rounded total before the colliders are sized, so colliders can be made longer
    /// or shorter than the pieces.
    /// </summary>
    public float kPlatformColliderLenthFix = 0;

    public List<KCreatePlatformGroup> kMiddlePlatforms = new List<KCreatePlatformGroup>();
    public List<KCreatePlatformScaleInfo> kMiddleScalePlatforms = new List<KCreatePlatformScaleInfo>();
    public List<KCreatePlatformColliderInfo> kPlatformColliders = new List<KCreatePlatformColliderInfo>();

    #region Base Methods

    public virtual void Add()
    {
        for(int i = 0; i < kMiddlePlatforms.Count; i++)
        {
            kMiddlePlatforms[i].Add();
        }

        UpdatePlatform();
    }

    public virtual void Remove()
    {
        for (int i = 0; i < kMiddlePlatforms.Count; i++)
        {
            kMiddlePlatforms[i].Remove();
        }

        UpdatePlatform();
    }

    public virtual float GetMiddleLength()
    {
        float length = 0f;
        for(int i = 0; i < kMiddlePlatforms.Count; i++)
        {
            length += kMiddlePlatforms[i].GetLength();
        }

        return length;
    }

    /// <summary>
    /// Sum of the start, group and end lengths; a missing start or end piece adds nothing.
    /// </summary>
    public virtual float GetLength()
    {
        float length = 0f;
        if(kStartPlatform != null)
        {
            length += kStartPlatform.GetLength();
        }

        length += GetMiddleLength();

        if(kEndPlatform != null)
        {
            length += kEndPlatform.GetLength();
        }

        return length;
    }

    /// <summary>
    /// The total is measured once, up front. Groups only realign here and do not change their
    /// counts, so that total holds for every later step.
    /// </summary>
    public virtual void UpdatePlatform()
    {
        float totalLength = GetLength();
        if(kStartPlatform != null)
        {
            // For the base type, −total places the start at kOffset minus half the total and
            // +total places the end at plus half. Start 1, middle 4 and end 1 give offsets of −3
            // and +3.
            kStartPlatform.UpdatePlatform(-totalLength);
        }

        for(int i = 0; i < kMiddlePlatforms.Count; i++)
        {
            kMiddlePlatforms[i].UpdatePlatform();
        }

        for(int i = 0; i < kMiddleScalePlatforms.Count; i++)
        {
            // Each length is rounded to the piece's own precision before stretching.
            if (kMiddleScalePlatforms[i].kLengthMatchMiddlePlatform)
            {
                float middleLength = (float)Math.Round(GetMiddleLength(), kMiddleScalePlatforms[i].kFloatPrecision);
                kMiddleScalePlatforms[i].UpdatePlatform(middleLength);
            }
            else
            {
                float middleLength = (float)Math.Round(totalLength, kMiddleScalePlatforms[i].kFloatPrecision);
                kMiddleScalePlatforms[i].UpdatePlatform(middleLength);
            }
        }

        if (kEndPlatform != null)
        {
            kEndPlatform.UpdatePlatform(totalLength);
        }

        // With a total of 6 and a fix of 0.2, each box collider becomes 6.2 long on its axis.
        for (int i = 0; i < kPlatformColliders.Count; i++)
        {
            float middleLength = (float)Math.Round(totalLength, kPlatformColliders[i].kFloatPrecision);
            middleLength += kPlatformColliderLenthFix;
            kPlatformColliders[i].UpdatePlatform(middleLength);
        }
    }

    #endregion
}
