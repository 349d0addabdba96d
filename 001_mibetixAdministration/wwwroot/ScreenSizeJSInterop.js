// The script module that ScreenSizeJSInterop (src/ScreenSizeJSInterop.cs) imports: one function for each call it makes.

export function getWindowSize() {
    return { width: window.innerWidth, height: window.innerHeight };
}

export function iOS() {
    return /iPad|iPhone|iPod/.test(navigator.userAgent)
        || (navigator.platform === 'MacIntel' && navigator.maxTouchPoints > 1);
}

export function iDroid() {
    return /Android/i.test(navigator.userAgent);
}

export async function copyToClipboard(text) {
    await navigator.clipboard.writeText(text);
}

export function openLink(link, target) {
    window.open(link, target);
}

export function saveAsFile(filename, bytesBase64) {
    const link = document.createElement('a');
    link.download = filename;
    link.href = 'data:application/octet-stream;base64,' + bytesBase64;
    document.body.appendChild(link);
    link.click();
    document.body.removeChild(link);
}

// Lets the grid's column chooser (elementID) show colCount rows before it scrolls.
export function Columnchooser(colCount, elementID) {
    const el = document.getElementById(elementID);
    if (!el) return;
    el.style.maxHeight = (colCount * 2.5) + 'em';
    el.style.overflowY = 'auto';
}

export function scrollTop(name) {
    const el = document.getElementById(name);
    if (el) el.scrollTop = 0;
}

// No payment service is reachable from here: card tokens, 3-D Secure and Google Pay are refused, so no purchase goes through.
export function getToken(publicKey) {
    return Promise.reject(new Error('No payment service is available.'));
}

export function run3DSecure(publicKey, tokenId, accountCode, actionTokenId, objRef) {
    return Promise.reject(new Error('No payment service is available.'));
}

export function googlePayComponent() {
    return false;
}

export function addGooglePayButton(countryCode, currencyCode, totalPriceStatus, totalPrice, objRef) {
    return false;
}

export function onGooglePaymentButtonClickedBL() {
    return Promise.reject(new Error('No payment service is available.'));
}

// Speech dictation for field id: each start/stop toggles one recognition session; results and state go back to objRef.
let dictation = null;
export function toggleDictation(id, objRef, language, isMobile) {
    const Recognition = window.SpeechRecognition || window.webkitSpeechRecognition;
    if (!Recognition) throw new Error('Speech recognition is not supported.');
    if (dictation) { dictation.stop(); return 'stopped'; }
    const rec = new Recognition();
    rec.lang = language;
    rec.interimResults = false;
    rec.continuous = !isMobile;
    let heard = false;
    rec.onstart = () => objRef.invokeMethodAsync('StartRecording');
    rec.onresult = e => {
        const text = Array.from(e.results).map(r => r[0].transcript).join(' ');
        if (text) { heard = true; objRef.invokeMethodAsync('getResultFromSpeech', text); }
    };
    rec.onerror = () => objRef.invokeMethodAsync('FailedRecording');
    rec.onend = () => {
        dictation = null;
        objRef.invokeMethodAsync(heard ? 'FinishRecording' : 'NothingRecording');
    };
    dictation = rec;
    rec.start();
    return 'started';
}

export function enableScroll(name) {
    const el = name ? document.getElementById(name) : null;
    (el || document.body).style.overflow = '';
    return 'ok';
}

export function blackToElement(name) {
    const el = document.getElementById(name);
    if (!el) return '';
    // Its callers (014's ScrollToElementId) call it on a line that has just left edit: bring it into view.
    el.scrollIntoView({ block: 'nearest' });
    return name;
}

export function blackToElementOff(name) {
    const el = document.getElementById(name);
    if (!el) return '';
    el.style.zIndex = '';
    el.style.boxShadow = '';
    return name;
}

// The parts feedback form: tells the page's feedback widget (if one listens) which user asked for it.
export function openRefinerParts(username) {
    window.dispatchEvent(new CustomEvent('refiner:openParts', { detail: { username } }));
}
