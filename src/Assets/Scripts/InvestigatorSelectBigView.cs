/*
 * A selectable portrait card for one investigator. LoadModel picks the portrait texture, the
 * status animation, the mesh tint and whether the radio button can be pressed. Pressing the button
 * raises Selected with this card.
 */
using UnityEngine;

public class InvestigatorSelectBigView : MonoBehaviour
{
    public delegate void InvestigatorSelectDelegate(InvestigatorSelectBigView selectedView);
    public event InvestigatorSelectDelegate Selected = delegate {};

    public UIRadioBtn buttonSelect;
    public PackedSprite imageStatus;
    public Material matInvestigatorImage;
    public MeshFilter meshImageIcon;

    protected Investigator modelObject;
    
    public Investigator Model
    { get { return modelObject; } }
    
    private void Start()
    {
    }

    private void OnApplicationPause(bool isPaused)
    {
        // On resume the current model is loaded again, so the texture, tint and button state are
        // reapplied; a null model takes the placeholder path.
        if(!isPaused)
        {
            LoadModel(modelObject);
        }    
    }
    
    public void LoadModel(Investigator toLoad)
    {
        // A null or INVALID investigator shows the INVALID portrait, greyed and unselectable; the
        // model is still stored, so Model reports it.
        if(toLoad == null || toLoad.ID == Investigator.InvestigatorID.INVALID)
        {
            string resourceName = QuickIconView.ConvertInvestigatorToResourceName(Investigator.InvestigatorID.INVALID, false);
            ResourceWrapper.Instance.SetMaterialTexture(resourceName, matInvestigatorImage);
            imageStatus.PlayAnim("Normal");
            SetMeshVertexColor(GameController.kDisableColor);
            buttonSelect.controlIsEnabled = false;
            modelObject = toLoad;
            return;
        }
        // The tint and button enable are set first, and the status checks below may then disable
        // the button again.
        SetMeshVertexColor(GameController.kEnabledColor);
        buttonSelect.controlIsEnabled = true;
        LoadMaterialForInvestigatorID(toLoad.ID);
        
        // Deceased plays "Bloody" and Insane plays "Shatter", and both leave the card
        // unselectable; any other status keeps the card pressable.
        if(toLoad.Status == Investigator.InvestigatorState.Deceased)
        {
            imageStatus.PlayAnim("Bloody");
            buttonSelect.controlIsEnabled = false;
        }
        else if(toLoad.Status == Investigator.InvestigatorState.Insane)
        {
            imageStatus.PlayAnim("Shatter");
            buttonSelect.controlIsEnabled = false;
        }
        else
        {
            imageStatus.PlayAnim("Normal");
            buttonSelect.controlIsEnabled = true;
        }
        
        modelObject = toLoad;
    }
    
    public void InvestigatorSelected()
    {
        Selected(this);
    }
    
    public void SetSelected(bool isSelected)
    {
        buttonSelect.Value = isSelected;
    }

    public void Cleanup()
    {
        matInvestigatorImage.mainTexture = null;
    }

    protected void SetMeshVertexColor(Color newColor)
    {
        Color[] newColors;
        // MeshFilter.mesh gives this renderer its own mesh instance, so the tint does not change
        // other objects that share the mesh.
        Mesh mesh = meshImageIcon.mesh;
        // A mesh without vertex colors gets one entry per vertex; otherwise the existing color
        // count is kept.
        if(mesh.colors.Length == 0)
        {
            newColors = new Color[mesh.vertices.Length];
        }
        else
        {
            newColors = new Color[mesh.colors.Length];
        }
        
        for(int i=0; i<newColors.Length; i++)
        {
            newColors[i] = newColor;
        }
        
        mesh.colors = newColors;
    }

    protected void LoadMaterialForInvestigatorID(Investigator.InvestigatorID id)
    {
        string resourceName = QuickIconView.ConvertInvestigatorToResourceName(id, false);
        ResourceWrapper.Instance.SetMaterialTexture(resourceName, matInvestigatorImage);
    }
}
