/*
 * Manages employee slots: it adds new slot objects, points the shared scroll view at the employees
 * container, and saves hired slots to PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class EmployeeManager : MonoBehaviour {
    public static EmployeeManager instance;
    public GameObject thatScrollrect;
    public RectTransform myEmployeesContainer;
    public List<EmployeeSlot> OwnedTruckers;

    void Awake() {
        instance = this;
    }

    public void toMyEmployees() {
        thatScrollrect.GetComponent<ScrollRect>().content = myEmployeesContainer;
    }

    public void AddEployeeSlots() {
        // The name uses the count before the add, so it matches the new index: with two slots the
        // new one is "Employee Slot 2". Its State starts as Empty, the enum's first value.
        OwnedTruckers.Add(new GameObject("Employee Slot " + OwnedTruckers.Count).AddComponent<EmployeeSlot>());
    }

    public void Save() {
        PlayerPrefs.SetInt("EmployeeSlots", OwnedTruckers.Count);
        for(int i = 0; i < OwnedTruckers.Count; i++) {
            var slot = OwnedTruckers[i];
            // Only hired slots write a name and face under their list index; keys for other
            // indices are left as they were.
            if(slot.State != SlotState.Hired) continue;
            PlayerPrefs.SetString("EmployeeName" + i, slot.myData.humanName);
            PlayerPrefs.SetInt("EmployeeFace" + i, slot.myData.imgIndex);
        }
        PlayerPrefs.Save();
    }
}
