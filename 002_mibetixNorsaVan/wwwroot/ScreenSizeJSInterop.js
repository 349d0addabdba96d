// The script module that ScreenSizeJSInteropMain (src/ScreenSizeJSInteropMain.cs) imports: one function for each call it makes.
// The window size and link calls are the same as the Administration part's module, so they come from there.
export { getWindowSize, openLink } from './_content/mibetix.Administration/ScreenSizeJSInterop.js';

export function getCookie(key) {
    const prefix = key + '=';
    const found = document.cookie.split(';').map(c => c.trim()).find(c => c.startsWith(prefix));
    return found ? decodeURIComponent(found.substring(prefix.length)) : '';
}

export function setCookie(value) {
    document.cookie = value;
}

// The session recorder and the chat widget are scripts the host page may load; each call identifies the
// signed-in user to them when they are there.
export function logRocketIdent(userID, username, email, subscribed, industry, phone) {
    if (window.LogRocket) {
        window.LogRocket.identify(userID, { name: username, email: email, subscribed: subscribed, industry: industry, phone: phone });
    }
}

function tidioVisitor(userID, username, email, subscribed, phone) {
    if (window.tidioChatApi) {
        window.tidioChatApi.setVisitorData({ distinct_id: userID, name: username, email: email, phone: phone, tags: [subscribed] });
    }
}

export function loadChatTidio(userID, username, email, subscribed, phone) {
    tidioVisitor(userID, username, email, subscribed, phone);
}

export function loadStartChatTidio(userID, username, email, subscribed, phone) {
    tidioVisitor(userID, username, email, subscribed, phone);
    if (window.tidioChatApi) {
        window.tidioChatApi.open();
    }
}

export function startChatTidio() {
    if (window.tidioChatApi) {
        window.tidioChatApi.open();
    }
}
