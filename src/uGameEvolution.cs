/*
 * Passes the panel's type_ to its uEvolution child on Start and forwards hero data to it to fill
 * the evolution slot.
 */
using UnityEngine;

public class uGameEvolution : uBase
{

    [SerializeField]
    private uEvolution evolution_;

    #region Functions

    protected override void Start()
    {
        this.evolution_.SetType(this.type_);
    }

    public void SetEvolution(cUnit _leader)
    {
      

    }

    public void SetEvolution(HeroData _data)
    {
        this.evolution_.SetEvolutionSlot(_data);     
    }

    #endregion

}
