using UnityEngine;
using MaterialUI;
using UnityEngine.UI;

public class IntercomAnalogManagerWeb : BaseElementManager
{
    public IntercomAnalogElement intercomAnalogElement;
    public QuarolinDropdown intercoms;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void updateElement() {
        // The dropdown index is stored directly as the intercom count.
        intercomAnalogElement.intercoms = intercoms.value;
    }

    public override void SetElement(BaseElement baseElement) {
        intercomAnalogElement = (IntercomAnalogElement)baseElement;
        intercoms.value = intercomAnalogElement.intercoms;
    }
}
