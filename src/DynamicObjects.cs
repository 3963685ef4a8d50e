/*
 * Keeps an object's height and uniform scale in step with its depth (z). changeSize sets the scale
 * range and the scale change per z unit. Update then recomputes y through Calculator.PositionY and
 * the scale from z on every frame while IsActive is true. addPositionZ and offsetZ shift z
 * temporarily and undo the shift when called with 0. Both store the shift so updateScale and
 * updateHeight can leave it out. The transform and mesh child are found lazily, so the public
 * methods also work when called before Awake.
 */
using UnityEngine;

public class DynamicObjects : MonoBehaviour
{
	private float m_fOneUnitScaleValue;
	private float m_fAddedScale;
	
	/// <summary>
	/// Starts at -1 so the first updateScale always writes localScale.
	/// </summary>
	private float m_fScaleValue		= -1;
	private bool  m_bIncreaseHeight;
	private bool  m_bScaleWithOffset;
	private bool  m_bIsActive		= true;
	
	private Transform m_kTransform;
	private Transform m_kMeshTransform;
	
	private float m_fAddedPositionZ;
	private float m_fOffsetZ;
	
	private float m_fMinSize;
	private float m_fMaxSize;
	
	private float m_fMeshOffsetY;
	private float m_fOffsetY;
	
	private float m_fOldScaleDifference;
	private float m_fScaleDifference;

	
	
	private void Awake()
	{
		if(m_kTransform == null) {
			m_kTransform = gameObject.transform;
		}

		if(m_kMeshTransform == null) {

			m_kMeshTransform = Tools.findChild(gameObject.name, gameObject.name);
		}
	}
	
	private void Update()
	{
		if(!m_bIsActive) {
			return;
		}
		
		updateHeight();
		updateScale();
	}
	
	public void size(float fSize)
	{
		if(m_kTransform == null) {
			m_kTransform = gameObject.transform;
		}
		
		m_kTransform.localScale = new Vector3(fSize,fSize,fSize);
	}
	
	/// <summary>
	/// Scale is m_fMaxSize minus depth times the per-unit value, plus m_fAddedScale. Without
	/// scaleWithOffset, depth leaves out the added and offset z, so the object keeps the size of
	/// its base depth. Example: max 1.0, per unit 0.05, z 4 gives 0.8. localScale is written only
	/// when this value changes.
	/// </summary>
	public void updateScale()
	{	
		float fCurrentScale = 0.0f;
		
		if(m_bScaleWithOffset) {
			fCurrentScale = m_fMaxSize - m_kTransform.position.z * m_fOneUnitScaleValue;
		}
		
		else {
			fCurrentScale = m_fMaxSize - (m_kTransform.position.z - m_fAddedPositionZ - m_fOffsetZ) * m_fOneUnitScaleValue;
		}
		
		fCurrentScale += m_fAddedScale;
		
		if(m_fScaleValue != fCurrentScale)
		{
			m_fScaleValue = fCurrentScale;
			
			m_kTransform.localScale = new Vector3(m_fScaleValue, m_fScaleValue, m_fScaleValue);
		}
	}
	
	public void changeSize(float fMinSize, float fMaxSize)
	{	
		if(m_kTransform == null) {
			m_kTransform = gameObject.transform;
		}
		
		m_fMinSize = fMinSize;
		m_fMaxSize = fMaxSize;
		
		// The scale range is spread evenly over Defines.BackgroundPosition z units.
		m_fOneUnitScaleValue = (m_fMaxSize - m_fMinSize) / Defines.BackgroundPosition;
	}
	
	/// <summary>
	/// Equals the absolute value of m_fAddedPositionZ times the per-unit value: how much smaller
	/// the object would appear at the shifted depth.
	/// </summary>
	public float ScaleDifference()
	{
		float fToScale = m_fMaxSize - m_kTransform.position.z * m_fOneUnitScaleValue;
		float fFromScale = m_fMaxSize - (m_kTransform.position.z - m_fAddedPositionZ) * m_fOneUnitScaleValue;
		
		return Mathf.Abs(fToScale - fFromScale);
	}
	
	public void addPositionZ(float fPositionZ, bool bIncreaseHeight) 
	{		
		checkTransformAndMesh();
		
		// A zero call undoes a shift. It puts the mesh back to a fixed local y of -1.220 and
		// subtracts the stored z. Each nonzero call adds to z and replaces the stored value, so a
		// later zero call subtracts only the last value.
		if(fPositionZ == 0.0f) 
		{
			m_kMeshTransform.localPosition = new Vector3(m_kMeshTransform.localPosition.x, -1.220f, m_kMeshTransform.localPosition.z);
			m_kTransform.position = new Vector3(m_kTransform.position.x, m_kTransform.position.y, m_kTransform.position.z - m_fAddedPositionZ);
			
			m_fScaleDifference = 0.0f;
			m_fAddedPositionZ = fPositionZ;
			
			return;
		}
		
		m_fAddedPositionZ = fPositionZ;
		m_bIncreaseHeight = bIncreaseHeight;
		
		// The stored z must be set before ScaleDifference, which reads it. The mesh is then raised
		// by that amount.
		m_fScaleDifference = ScaleDifference();

		m_kMeshTransform.localPosition = new Vector3(m_kMeshTransform.localPosition.x, m_kMeshTransform.localPosition.y + m_fScaleDifference, m_kMeshTransform.localPosition.z);

		m_kTransform.position = new Vector3(m_kTransform.position.x, m_kTransform.position.y, m_kTransform.position.z + fPositionZ);
	}
	
	/// <summary>
	/// As with addPositionZ, 0 subtracts the stored offset; any other value is added on top of the
	/// current z and then stored.
	/// </summary>
	public void offsetZ(float fOffsetZ)
	{
		checkTransformAndMesh();
		
		if(fOffsetZ == 0.0f) {			
			m_kTransform.position = new Vector3(m_kTransform.position.x, m_kTransform.position.y, m_kTransform.position.z - m_fOffsetZ);
		}
		
		else {
			m_kTransform.position = new Vector3(m_kTransform.position.x, m_kTransform.position.y, m_kTransform.position.z + fOffsetZ);
		}
		
		m_fOffsetZ = fOffsetZ;
	}
	
	public void scaleWithOffset(bool bScaleWithOffset)
	{
		m_bScaleWithOffset = bScaleWithOffset;
	}
	
	/// <summary>
	/// Height comes from z without the offset, plus OffsetY; position is written only when it
	/// differs.
	/// </summary>
	private void updateHeight()
	{
		float fToHeight = 0.0f;
		
		fToHeight = Calculator.PositionY(m_kTransform.position.z - m_fOffsetZ);
		
		fToHeight += m_fOffsetY;
		
		if(m_kTransform.position.y == fToHeight) {
			return;
		}
		
		m_kTransform.position = new Vector3(m_kTransform.position.x, fToHeight, m_kTransform.position.z);
	}
	
	private void checkTransformAndMesh() 
	{
		if(m_kMeshTransform == null) {
			m_kMeshTransform = Tools.findChild(gameObject.name, gameObject.name);
		}
		
		if(m_kTransform == null) {
			m_kTransform = gameObject.transform;
		}
	}
	
	public float OffsetZ {
		get {
			return m_fOffsetZ;
		}
	}
	
	public float OffsetY {
		get {
			return m_fOffsetY;
		}
		
		set {
			m_fOffsetY = value;
		}
	}
	
	public void addScale(float fScale)
	{
		m_fAddedScale = fScale;
	}
	
	public float AddedPositionZ {
		get {
			return m_fAddedPositionZ;
		}
	}
	
	public bool IsActive {
		get {
			return m_bIsActive;
		}
		
		set {
			m_bIsActive = value;
		}
	}
}
