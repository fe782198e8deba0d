/*
 * Contract for logging text and the start, success or failure of requests.
 */
using UnityEngine;

    interface IGALogger {
    void log(string data);
    void logStartRequest(string url);
    void logSuccessfulRequest(string url);
		void logFailedRequest(string url, string error);
}
