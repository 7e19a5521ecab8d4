/// <summary>
/// Serializable states for touch input, character movement and camera zoom or rotation.
/// </summary>
[System.Serializable]
public enum ControlState {
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers,
}
