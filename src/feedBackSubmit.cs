/*
 * On click, queues a feedback task with the input text, trimmed of surrounding whitespace.
 */
using UnityEngine;
using UnityEngine.UI;

public class feedBackSubmit : UGuiBtnEvent {
    public InputField mainInputField;

    public override void OnClick(GameObject o)
    {
        HttpServers.RegisterTask(new TaskSendContent(mainInputField.text.Trim()));
    }
}
