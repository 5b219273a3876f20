/*
 * Listener type of MessageCenter's named events.
 */
public delegate void CyMessageDelegate<T>(T param);
