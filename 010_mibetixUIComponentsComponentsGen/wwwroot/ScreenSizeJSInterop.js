// The screen module that 010's ScreenSizeJSInterop imports: the functions it shares with 001's module, and the guide's
// target check, which only 010's callers use (the target is a selector, '#' included).
export { getWindowSize, iOS, iDroid, copyToClipboard, openLink, saveAsFile, scrollTop, toggleDictation, enableScroll } from '../mibetix.Administration/ScreenSizeJSInterop.js';

export function guideTargetExists(target) {
    return document.querySelector(target) !== null;
}
