/*
 * A slot holding its hiring state and trucker data; both setters only assign.
 */
using UnityEngine;

public enum SlotState { Empty, Hired }

public class EmployeeSlot : MonoBehaviour {
    public TruckerData myData;
    public SlotState State;

    public void SetState(SlotState state) {
        State = state;
    }

    public void SetData(TruckerData data) {
        myData = data;
    }
}
